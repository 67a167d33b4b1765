/*
 * Streams one file to a server as a multipart/form-data POST, with an auth_token field ahead of
 * the file part, reporting percentage progress while the body is written and returning the reply
 * as text. The stream must report its Length, which sizes the request and scales the progress.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace BrineNix.ToolBox.Https
{
    /// <summary>
    /// 文件上传客户端
    /// </summary>
    public static class HttpUploadClient
    {
        /// <summary>
        /// Uploads the stream as a multipart form with auth_token, reports progress from 0 to 100
        /// and returns the reply's text.
        /// </summary>
        public static string Execute(string url, string token, Stream stream, string fileName, Action<double> progress)
        {
            // A random boundary makes it unlikely that the separator appears inside the file's
            // bytes.
            string boundary = "----" + Guid.NewGuid().ToString("N");
            byte[] head = Encoding.UTF8.GetBytes(
                "--" + boundary + "\r\nContent-Disposition: form-data; name=\"auth_token\"\r\n\r\n" + token + "\r\n" +
                "--" + boundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + fileName + "\"\r\n" +
                "Content-Type: application/octet-stream\r\n\r\n");
            byte[] tail = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            // ContentLength must equal the head, file and tail bytes exactly, since buffering is
            // off and the body goes out as it is written.
            request.ContentLength = head.Length + stream.Length + tail.Length;
            request.AllowWriteStreamBuffering = false;
            using (Stream body = request.GetRequestStream())
            {
                body.Write(head, 0, head.Length);
                byte[] buffer = new byte[64 * 1024];
                long sent = 0;
                int read;
                progress(0);
                // Progress is the share of file bytes sent: 65,536 of 262,144 reports 25.
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    body.Write(buffer, 0, read);
                    sent += read;
                    progress(sent * 100d / stream.Length);
                }
                body.Write(tail, 0, tail.Length);
            }
            // 100 is reported again after the tail is written, even when the loop already reached
            // it.
            progress(100);
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
