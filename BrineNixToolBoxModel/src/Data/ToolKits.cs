using System.Collections.Generic;
using BrineNix.ToolBox.Model.Entity;

namespace BrineNix.ToolBox.Model.Data
{
    /// <summary>
    /// 同步工具栏返回数据实体类
    /// </summary>
    public class ToolKits
    {
        /// <summary>
        /// 返回我的工具列表
        /// </summary>
        public List<Tool> Tools { get; set; }
        /// <summary>
        /// 开发者工具列表
        /// </summary>
        public List<Tool> Developers { get; set; }
        /// <summary>
        /// 工具使用历史列表
        /// </summary>
        public List<Tool> Histories { get; set; }
        /// <summary>
        /// 公告列表
        /// </summary>
        public List<Notice> Notices { get; set; }
        /// <summary>
        /// 是否为开发者
        /// </summary>
        public int Is_developer { get; set; }
        /// <summary>
        /// 优酷下载是否开放
        /// </summary>
        public bool status { get; set; }
        /// <summary>
        /// 更新信息
        /// </summary>
        public string info { get; set; }
    }


}
