using System;
using System.IO;

namespace BrineNix.ToolBox.Common
{
    /// <summary>
    /// 本机信息
    /// </summary>
    public static class Computer
    {
        /// <summary>
        /// 当前盘符: the root of the drive the program runs from.
        /// </summary>
        public static string GetDrive()
        {
            return Path.GetPathRoot(Environment.CurrentDirectory);
        }
    }
}
