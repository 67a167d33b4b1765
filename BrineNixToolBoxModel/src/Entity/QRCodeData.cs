namespace BrineNix.ToolBox.Model.Entity
{
    /// <summary>
    /// 二维码返回参数实体类
    /// </summary>
    public class QRCodeData
    {
        /// <summary>
        /// 临时二维码地址
        /// </summary>
        public string png_url { get; set; }
        /// <summary>
        /// 二维码特征字段
        /// </summary>
        public string code { get; set; }
    }

}
