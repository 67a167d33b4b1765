// Stand-in for the outside download client MServer.Https.HttpClient.Client, which can't be had:
// only the member FileRepository's fcp download calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace MServer.Https.HttpClient.Client
{
    public class AutoDownloadHelper
    {
        /// <summary>
        /// POSTs the parameters but "path" to url and saves the reply in the folder "path", made
        /// when missing, under the file name the server gives plus ".666666". Progress is in
        /// hundredths of a percent.
        /// </summary>
        public Task<bool> ExecutesAsync(string url, Dictionary<string, string> parameters, Action<double> progress)
        {
            return Task.Run(() =>
            {
                try
                {
                    StringBuilder form = new StringBuilder();
                    foreach (KeyValuePair<string, string> pair in parameters)
                    {
                        if (pair.Key == "path")
                        {
                            continue;
                        }
                        form.Append(form.Length > 0 ? "&" : string.Empty)
                            .Append(WebUtility.UrlEncode(pair.Key)).Append('=').Append(WebUtility.UrlEncode(pair.Value));
                    }
                    byte[] body = Encoding.UTF8.GetBytes(form.ToString());
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    request.Method = "POST";
                    request.ContentType = "application/x-www-form-urlencoded";
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        string disposition = response.Headers["Content-Disposition"] ?? string.Empty;
                        int index = disposition.IndexOf("filename=", StringComparison.OrdinalIgnoreCase);
                        if (index < 0)
                        {
                            return false;
                        }
                        string fileName = WebUtility.UrlDecode(disposition.Substring(index + 9).Trim('"', ' '));
                        long total = response.ContentLength;
                        long received = 0;
                        Directory.CreateDirectory(parameters["path"]);
                        using (Stream input = response.GetResponseStream())
                        using (FileStream output = new FileStream(Path.Combine(parameters["path"], fileName + ".666666"), FileMode.Create, FileAccess.Write))
                        {
                            byte[] buffer = new byte[64 * 1024];
                            int read;
                            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                output.Write(buffer, 0, read);
                                received += read;
                                if (total > 0)
                                {
                                    progress(received * 10000d / total);
                                }
                            }
                        }
                        progress(10000);
                        return true;
                    }
                }
                catch (WebException)
                {
                    return false;
                }
                catch (IOException)
                {
                    return false;
                }
            });
        }
    }
}
