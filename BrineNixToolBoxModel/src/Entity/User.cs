using System;

namespace BrineNix.ToolBox.Model.Entity
{
    /// <summary>
    /// 用户信息实体类
    /// </summary>
    public class User
{
    /// <summary>
        /// 用户id
        /// </summary>
        public Guid ID { get; set; }
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 用户昵称
        /// </summary>
        public string UserNick { get; set; }
        /// <summary>
        /// 头像地址
        /// </summary>
        public string HeaderUrl { get; set; }
        /// <summary>
        /// 获取临时短期登录口令
        /// </summary>
        public string Token { get; set; }
}

}
