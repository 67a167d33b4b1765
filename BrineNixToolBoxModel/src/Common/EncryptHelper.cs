using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BrineNix.ToolBox.Common
{
    /// <summary>
    /// 加密帮助类: AES over UTF-8 text with Base64 text out, used for the settings' addresses and
    /// the History file.
    /// </summary>
    public static class EncryptHelper
    {
        private static readonly byte[] Key = Encoding.UTF8.GetBytes("BrineNix.ToolBox.EncryptHelper!!");
        private static readonly byte[] IV = Encoding.UTF8.GetBytes("BrineNix.ToolBox");

        /// <summary>
        /// 加密
        /// </summary>
        public static string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(Key, IV))
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        /// <summary>
        /// 解密; white space around the text, such as a trailing line break, is ignored.
        /// </summary>
        public static string Decrypt(string text)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(Key, IV))
            {
                byte[] cipher = Convert.FromBase64String(text.Trim());
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        /// <summary>
        /// 文件MD5: empty text when the file can't be read, as when another program holds it.
        /// </summary>
        public static string HashFile(string path)
        {
            try
            {
                return MD5Helper.DoHashFile(path);
            }
            catch (IOException)
            {
                return string.Empty;
            }
            catch (UnauthorizedAccessException)
            {
                return string.Empty;
            }
        }
    }
}
