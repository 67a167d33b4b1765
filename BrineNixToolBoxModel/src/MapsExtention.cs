/*
 * Converts tool and notice DTOs into the model entities through extension methods. Each list
 * method builds a fresh list and fills it by calling the single-item MapsTo for every element. A
 * null or empty input therefore yields an empty list rather than null.
 */
using System.Collections.Generic;
using BrineNix.ToolBox.Model.Data;
using BrineNix.ToolBox.Model.Entity;

namespace BrineNix.ToolBox.Model
{
    public static class MapsExtention
    {
        /// <summary>
        /// 将DTO实体自动转化为工具实体列表
        /// </summary>
        /// <param name="toolDtos">DTO实体列表</param>
        /// <returns>工具实体列表</returns>
        public static List<Tool> MapsToList(this List<ToolDto> toolDtos)
        {
            // A new list is returned even when toolDtos is null or empty, so callers can enumerate
            // the result without a null check.
            List<Tool> tools = new List<Tool>();
            if (toolDtos != null && toolDtos.Count > 0)
            {
                foreach (ToolDto toolDto in toolDtos)
                {
                    // A null element is not skipped: MapsTo turns it into a default Tool, so the
                    // output has one entry per input element.
                    Tool tool = toolDto.MapsTo();
                    tools.Add(tool);
                }
            }
            return tools;
        }
        /// <summary>
        /// 将工具DTO实体自动转化为工具实体
        /// </summary>
        /// <param name="dto">工具DTO实体</param>
        /// <returns>工具实体</returns>
        public static Tool MapsTo(this ToolDto dto)
        {
            Tool tool = new Tool();
            // Only seven fields are copied, so CId and the state properties keep their defaults; a
            // null dto gives a Tool with every property at its default.
            if (dto != null)
            {
                tool.UsingId = dto.UsingId;
                tool.TID = dto.TId;
                tool.Name = dto.Name;
                tool.Ico = dto.Ico;
                tool.Summary = dto.Summary;
                tool.Version = dto.Version;
                tool.Category = dto.Category;
            }

            return tool;
        }
        /// <summary>
        /// 将公告DTO实体自动转化为公告实体列表
        /// </summary>
        /// <param name="toolDtos">DTO实体列表</param>
        /// <returns>公告实体列表</returns>
        public static List<Notice> MapsToList(this List<NoticeDto> toolDtos)
        {
            List<Notice> tools = new List<Notice>();
            if (toolDtos != null && toolDtos.Count > 0)
            {
                foreach (NoticeDto toolDto in toolDtos)
                {
                    Notice tool = toolDto.MapsTo();
                    tools.Add(tool);
                }
            }
            return tools;
        }
        /// <summary>
        /// 将公告DTO实体自动转化为公告实体
        /// </summary>
        /// <param name="dto">公告DTO实体</param>
        /// <returns>公告实体</returns>
        public static Notice MapsTo(this NoticeDto dto)
        {
            Notice notice = new Notice();
            if (dto != null)
            { 
                notice.Ad_Name = dto.Ad_Name;
            }
            return notice;
        }
    }
}
