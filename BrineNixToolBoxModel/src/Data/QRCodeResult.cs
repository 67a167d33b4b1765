namespace BrineNix.ToolBox.Model.Data
{
    /// <summary>
    /// 二维码返回结果实体类
    /// </summary>
    public class QRCodeResult
    {
        /// <summary>
        /// URL返回地址
        /// </summary>
        public string Success { get; set; }
    }

}
