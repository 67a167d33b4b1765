using System.Configuration;

namespace BrineNix.ToolBox.Common
{
    /// <summary>
    /// 服务地址与方法名
    /// </summary>
    public static class WCF
    {
        /// <summary>
        /// 服务地址, read from the settings like the other addresses
        /// </summary>
        public static string Url
        {
            get { return EncryptHelper.Decrypt(ConfigurationManager.AppSettings["WCF_API"]); }
        }

        public const string GetAllTool = "GetAllTool";
        public const string GetToolDetails = "GetToolDetails";
        public const string GetClientToken = "GetClientToken";
        public const string SendError = "SendError";
        public const string ErrorInfo = "ErrorInfo";
        public const string GetClientVersion = "GetClientVersion";
    }
}
