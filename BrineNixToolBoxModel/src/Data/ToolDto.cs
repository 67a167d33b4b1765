namespace BrineNix.ToolBox.Model.Data
{
    /// <summary>
    /// 工具dto实体类
    /// </summary>
    public class ToolDto
{
    /// <summary>
        /// 记录ID
        /// </summary>
        public  int UsingId { get; set; }
        /// <summary>
        /// 工具ID
        /// </summary>
        public  int TId { get; set; }
        /// <summary>
        /// 工具名称
        /// </summary>
        public  string Name { get; set; }
        /// <summary>
        /// 工具图标
        /// </summary>
        public  string Ico { get; set; }
        /// <summary>
        /// 工具描述
        /// </summary>
        public  string Summary { get; set; }
        /// <summary>
        /// 工具版本
        /// </summary>
        public  string Version { get; set; }
        /// <summary>
        /// 工具分类
        /// </summary>
        public  string Category { get; set; }
}
}
