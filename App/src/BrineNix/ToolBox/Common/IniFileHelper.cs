/*
 * Reads and writes single INI values by loading the whole file as a list of lines, finding the
 * section header, then the key inside it. FindSection returns the header's index or -1. FindKey
 * returns -1 for a missing section, so callers need no separate check. A write always rewrites the
 * whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BrineNix.ToolBox.Common
{
    /// <summary>
    /// INI文件读写, in managed code: "[section]" lines, then "key=value" lines; names are compared
    /// without case, as Windows does.
    /// </summary>
    public static class IniFileHelper
    {
        /// <summary>
        /// 读取: empty text when the file, the section or the key is absent.
        /// </summary>
        public static string ReadFileKeyContent(string section, string key, string path)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }
            List<string> lines = File.ReadAllLines(path).ToList();
            int index = FindKey(lines, FindSection(lines, section), key);
            // The value is everything after the first '=', trimmed, so "Path = C:\a=b" gives
            // "C:\a=b".
            return index < 0 ? string.Empty : lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 写入: creates the file or the section when absent, and replaces the key's value.
        /// </summary>
        public static void WriteFileKeyContent(string section, string key, string value, string path)
        {
            List<string> lines = File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
            int sectionIndex = FindSection(lines, section);
            if (sectionIndex < 0)
            {
                lines.Add("[" + section + "]");
                // A new section goes at the end of the file, so its key lands directly below it.
                sectionIndex = lines.Count - 1;
            }
            int index = FindKey(lines, sectionIndex, key);
            if (index < 0)
            {
                index = sectionIndex + 1;
                // A new key goes after the section's last line, just before the next header, so
                // blank lines inside the section stay above it.
                while (index < lines.Count && !lines[index].TrimStart().StartsWith("["))
                {
                    index++;
                }
                lines.Insert(index, key + "=" + value);
            }
            else
            {
                // The whole line is rebuilt with the caller's key spelling and no spaces around
                // '='.
                lines[index] = key + "=" + value;
            }
            File.WriteAllLines(path, lines);
        }

        private static int FindSection(List<string> lines, string section)
        {
            // Only the first matching header counts; any later duplicate section is never read or
            // written.
            return lines.FindIndex(l => string.Equals(l.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
        }

        private static int FindKey(List<string> lines, int sectionIndex, string key)
        {
            if (sectionIndex < 0)
            {
                return -1;
            }
            for (int i = sectionIndex + 1; i < lines.Count && !lines[i].TrimStart().StartsWith("["); i++)
            {
                int equals = lines[i].IndexOf('=');
                // equals > 0 skips lines with no '=' and lines that begin with '='. The first
                // matching key in the section wins.
                if (equals > 0 && string.Equals(lines[i].Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
