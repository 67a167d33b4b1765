namespace BrineNix.ToolBox.Model.Data
{
    /// <summary>
    /// 工具授权返回结果实体类
    /// </summary>
    public class ToolCodeResult
{
    /// <summary>
    /// 检验授权成功
    /// </summary>
    public bool status { get; set; }
    /// <summary>
    /// 检验授权消息
    /// </summary>
    public string info { get; set; }
}
}
