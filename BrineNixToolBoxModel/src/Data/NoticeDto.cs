namespace BrineNix.ToolBox.Model.Data
{
    /// <summary>
    /// Mirrors Notice; MapsTo copies Ad_Name across one field at a time.
    /// </summary>
    public class NoticeDto
{
    /// <summary>
    /// 公告内容
    /// </summary>
    public string Ad_Name { get; set; }
}
}
