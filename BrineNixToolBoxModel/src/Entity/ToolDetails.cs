using System;

namespace BrineNix.ToolBox.Model.Entity
{
    /// <summary>
    /// 工具详情实体类
    /// </summary>
    public class ToolDetails
{
    /// <summary>
    /// 工具ID
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 工具名称
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// 工具图标
    /// </summary>
    public string Ico { get; set; }
    /// <summary>
    /// 上传者昵称
    /// </summary>
    public string Username { get; set; }
    /// <summary>
    /// 是否原著
    /// </summary>
    public int Is_original { get; set; }
    /// <summary>
    /// 作者
    /// </summary>
    public string Author { get; set; }
    /// <summary>
    /// 更新日期
    /// </summary>
    public DateTime Update_time { get; set; }
    /// <summary>
    /// 工具分类
    /// </summary>
    public string Category { get; set; }
    /// <summary>
    /// 工具星级分数
    /// </summary>
    public string Star { get; set; }
    /// <summary>
    /// 赞次数
    /// </summary>
    public int Zan { get; set; }
    /// <summary>
    /// 总下载次数
    /// </summary>
    public int Total_using { get; set; }
    /// <summary>
    /// 简介
    /// </summary>
    public string Summary { get; set; }
    /// <summary>
    /// 评论数
    /// </summary>
    public int Comment_num { get; set; }
    /// <summary>
    /// 工具详情URL
    /// </summary>
    public string J_url { get; set; }
}

}
