/*
 * Hashes a file's bytes with MD5 and returns the 16-byte digest as 32 lower-case hex characters.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BrineNix.ToolBox.Common
{
    /// <summary>
    /// MD5帮助类
    /// </summary>
    public static class MD5Helper
    {
        /// <summary>
        /// 文件的MD5, lower-case hex
        /// </summary>
        public static string DoHashFile(string path)
        {
            // The file is opened read-only with FileShare.Read, so other readers may keep it open,
            // but an open fails while another program holds it for writing.
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(stream))
                {
                    // "x2" gives two digits per byte, so a byte of 10 becomes "0a".
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }
    }
}
