/*
 * Two POST helpers over HttpWebRequest. One sends a URL-encoded form and returns the raw response
 * for the caller to read and dispose. The other sends a JSON array of strings to a named method
 * and returns the deserialized reply. Both send UTF-8 bodies and let network errors reach the
 * caller.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace BrineNix.ToolBox.Common
{
    /// <summary>
    /// HTTP帮助类
    /// </summary>
    public static class HttpHelper
    {
        /// <summary>
        /// POSTs the parameters as a form and returns the response; a reply that is not a success
        /// throws WebException.
        /// </summary>
        public static HttpWebResponse PostHttpResponse(string url, int? timeout, IDictionary<string, string> parameters, string userAgent, CookieCollection cookies)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // A null timeout keeps the request's default; a null userAgent or null cookies
            // likewise leave the request unchanged.
            if (timeout.HasValue)
            {
                request.Timeout = timeout.Value;
            }
            if (userAgent != null)
            {
                request.UserAgent = userAgent;
            }
            if (cookies != null)
            {
                // A request has no cookie container by default, so one is created before the
                // cookies are added.
                request.CookieContainer = new CookieContainer();
                request.CookieContainer.Add(cookies);
            }
            StringBuilder form = new StringBuilder();
            if (parameters != null)
            {
                foreach (KeyValuePair<string, string> pair in parameters)
                {
                    // Pairs are joined with & and each key and value is URL-encoded, so a = "x y"
                    // and b = "1" give a=x+y&b=1; null parameters send an empty body.
                    if (form.Length > 0)
                    {
                        form.Append('&');
                    }
                    form.Append(WebUtility.UrlEncode(pair.Key)).Append('=').Append(WebUtility.UrlEncode(pair.Value));
                }
            }
            byte[] body = Encoding.UTF8.GetBytes(form.ToString());
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            // The caller owns the returned response and must dispose it.
            return (HttpWebResponse)request.GetResponse();
        }

        /// <summary>
        /// Calls method of the service at url with the args, in order, sent as a JSON array, and
        /// deserializes the JSON reply with the given serializer.
        /// </summary>
        public static T ExecuteScalar<T>(string url, string method, JavaScriptSerializer serializer, params string[] args)
        {
            // Trailing slashes are trimmed so a base of "svc/" or "svc" both give
            // "svc/GetAllTool".
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url.TrimEnd('/') + "/" + method);
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";
            // The args go as one JSON array in their given order, so ("a", "b") becomes ["a","b"]
            // and no args sends [].
            byte[] body = Encoding.UTF8.GetBytes(serializer.Serialize(args));
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return serializer.Deserialize<T>(reader.ReadToEnd());
            }
        }
    }
}
