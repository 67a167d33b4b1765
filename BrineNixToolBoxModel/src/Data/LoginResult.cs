using System.Collections.Generic;
using BrineNix.ToolBox.Model.Entity;

namespace BrineNix.ToolBox.Model.Data
{
    /// <summary>
    /// 登录返回结果类
    /// </summary>
    public class LoginResult
    {
        /// <summary>
        /// 登录是否成功
        /// </summary>
        public bool Success { get; set; }
        /// <summary>
        /// 登录消息
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 用户信息实体
        /// </summary>
        public User Data { get; set; }
        /// <summary>
        /// 工具列表
        /// </summary>
        public List<Tool> Tools { get; set; }
        /// <summary>
        /// 开发者工具列表
        /// </summary>
        public List<Tool> Developer { get; set; }
        /// <summary>
        /// 使用历史列表
        /// </summary>
        public List<Tool> Log { get; set; }
        /// <summary>
        /// 公告列表
        /// </summary>
        public List<Notice> Notice { get; set; }
        /// <summary>
        /// 是否开发者
        /// </summary>
        public int Is_developer { get; set; }
        /// <summary>
        /// 优酷下载是否开放
        /// </summary>
        public bool status { get; set; }
        /// <summary>
        /// 更新升级的链接
        /// </summary>
        public string Url { get; set; }

    }

}
