namespace BrineNix.ToolBox.Model.Data
{
    /// <summary>
    /// 查询可用存储空间返回实体类
    /// </summary>
    public class SpaceResult
    {
        /// <summary>
        /// 查询状态
        /// </summary>
        public bool status { get; set; }
        /// <summary>
        /// 总空间
        /// </summary>
        public string total { get; set; }
        /// <summary>
        /// 已使用空间
        /// </summary>
        public string has_use { get; set; }
        /// <summary>
        /// 剩余空间
        /// </summary>
        public string remain { get; set; }
    }

}
