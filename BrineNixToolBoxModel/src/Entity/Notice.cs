using BrineNix.ToolBox.Model.Data;

namespace BrineNix.ToolBox.Model.Entity
{
    /// <summary>
    /// 公告实体类
    /// </summary>
    public class Notice
    {
        /// <summary>
        /// 公告内容
        /// </summary>
        public string Ad_Name { get; set; }
    }
}
