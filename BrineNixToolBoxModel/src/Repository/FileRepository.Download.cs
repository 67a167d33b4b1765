/*
 * Downloads a URL into a local file in 64 KB chunks, reporting percentage progress, and turns web,
 * file and malformed-address errors into a false result instead of an exception.
 */
using System;
using System.IO;
using System.Net;

namespace BrineNix.ToolBox.Model.Repository
{
    public partial class FileRepository
    {
        /// <summary>
        /// 下载文件到本地: progress from 0 to 100; false when the download fails.
        /// </summary>
        public static bool FileDownlad(string url, string destFile, Action<double> progressBar)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // FileMode.Create replaces any existing file at destFile.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = new FileStream(destFile, FileMode.Create, FileAccess.Write))
                {
                    // ContentLength is -1 when the server sends no length; then no partial
                    // progress is reported, only the final 100.
                    long total = response.ContentLength;
                    long received = 0;
                    byte[] buffer = new byte[64 * 1024];
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        received += read;
                        if (total > 0)
                        {
                            progressBar(received * 100d / total);
                        }
                    }
                }
                // 100 is reported after the streams are closed, so the file is complete when the
                // callback sees it.
                progressBar(100);
                return true;
            }
            catch (WebException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UriFormatException)
            {
                return false;
            }
        }
    }
}
