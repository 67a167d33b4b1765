using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using BrineNix.ToolBox.Model.Data;
using BrineNix.ToolBox.Model.Entity;

namespace ToolBoxServer
{
    /// <summary>
    /// The stand-in server: one request at a time, every reply computed from the request and the
    /// state, which is saved after each request. Calls that need a sign-in and carry an unknown
    /// token are refused with 401.
    /// </summary>
    public partial class ToolBoxServer
    {
        private static readonly JavaScriptSerializer Json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _dataFolder;
        private ServerState _state;

        public string BaseUrl { get; }

        public ToolBoxServer(int port, string dataFolder)
        {
            BaseUrl = "http://127.0.0.1:" + port;
            _dataFolder = dataFolder;
            _listener.Prefixes.Add(BaseUrl + "/");
        }

        public void Start()
        {
            Directory.CreateDirectory(Path.Combine(_dataFolder, "blobs"));
            string statePath = Path.Combine(_dataFolder, "state.json");
            string source = File.Exists(statePath) ? statePath : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json");
            _state = Json.Deserialize<ServerState>(File.ReadAllText(source, Encoding.UTF8));
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handle(context);
                    File.WriteAllText(Path.Combine(_dataFolder, "state.json"), Json.Serialize(_state), Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    try
                    {
                        Reply(context, 500, new ClientTokenResult { status = false, info = ex.Message });
                    }
                    catch (Exception)
                    {
                        // The reply was already sent or the client has gone: drop it and serve the next.
                        context.Response.Abort();
                    }
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            byte[] body;
            using (var buffer = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(buffer);
                body = buffer.ToArray();
            }
            if (path.StartsWith("/wcf/"))
            {
                CallWcf(context, path.Substring(5), Json.Deserialize<string[]>(Encoding.UTF8.GetString(body)));
                return;
            }
            if (path == "/file/upload")
            {
                Upload(context, body);
                return;
            }
            var form = new NameValueCollection();
            AddForm(form, context.Request.Url.Query.TrimStart('?'));
            if ((context.Request.ContentType ?? string.Empty).StartsWith("application/x-www-form-urlencoded"))
            {
                AddForm(form, Encoding.UTF8.GetString(body));
            }
            if (path.StartsWith("/qrcode/") && path.EndsWith(".png"))
            {
                ReplyBytes(context, File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "blank.png")), "image/png");
                return;
            }
            if (path.StartsWith("/s/") && _state.Shares.ContainsKey(path.Substring(3)))
            {
                context.Response.Redirect(BaseUrl + "/file/download?client_token=" + _state.Shares[path.Substring(3)]);
                context.Response.Close();
                return;
            }
            switch (path)
            {
                case "/user/login": Reply(context, 200, Login(form["userName"], form["password"])); return;
                case "/user/signout": Reply(context, 200, SignOut(form["userName"])); return;
                case "/user/model": Reply(context, 200, ToUser(_state.Users.FirstOrDefault(u => u.ID == form["id"]), null)); return;
                case "/getQRcode": Reply(context, 200, NewQRCode()); return;
                case "/getQRcodeState": Reply(context, 200, QRCodeState(form["code"])); return;
                case "/qrcode/confirm": Reply(context, 200, ConfirmQRCode(form["code"], form["userName"], form["password"])); return;
                case "/file/download": Download(context, form); return;
                case "/client/update": ReplyBytes(context, Encoding.UTF8.GetBytes("<html><body>Newest client version: " + WebUtility.HtmlEncode(_state.ClientVersion) + "</body></html>"), "text/html; charset=utf-8"); return;
            }
            string token = form["auth_token"];
            SeedUser user = SignedIn(token);
            if (user == null)
            {
                Reply(context, 401, new ClientTokenResult { status = false, info = "unknown token" });
                return;
            }
            switch (path)
            {
                case "/user/info": Reply(context, 200, ToUser(user, token)); return;
                case "/developer/tool/list": Reply(context, 200, new DeveloperToolResult { status = true, list = ToTools(user.Developer), info = string.Empty }); return;
                case "/file/list": Reply(context, 200, FileList(form["type"], form["tid"])); return;
                case "/file/fast/upload": Reply(context, 200, FastUpload(user, form)); return;
                case "/file/open": Reply(context, 200, Open(user, form)); return;
                case "/file/delete": Reply(context, 200, Delete(user, form["file_id"])); return;
                case "/file/share/url": Reply(context, 200, Share(form["file_id"])); return;
                case "/file/report": Reply(context, 200, Report(user, form["file_id"], form["content_type"])); return;
                case "/file/space": Reply(context, 200, Space(user)); return;
            }
            Reply(context, 404, new ClientTokenResult { status = false, info = "no such address: " + path });
        }

        private LoginResult Login(string userName, string password)
        {
            SeedUser user = _state.Users.FirstOrDefault(u => u.UserName == userName && u.Password == password);
            if (user == null)
            {
                return new LoginResult { Success = false, Message = "wrong user name or password" };
            }
            string token = NewSession(user);
            return new LoginResult
            {
                Success = true,
                Message = "signed in",
                Data = new User { ID = new Guid(user.ID), UserName = user.UserName, Token = token },
                Tools = ToTools(user.Tools),
                Developer = ToTools(user.Developer),
                Log = ToTools(user.Log),
                Notice = _state.Notices.Select(n => new Notice { Ad_Name = n }).ToList(),
                Is_developer = user.Is_developer,
                status = user.status,
                Url = BaseUrl + "/client/update"
            };
        }

        private LoginResult SignOut(string userName)
        {
            List<string> ended = _state.Sessions.Where(s => s.Value == userName).Select(s => s.Key).ToList();
            ended.ForEach(t => _state.Sessions.Remove(t));
            return new LoginResult { Success = ended.Count > 0, Message = ended.Count + " session(s) ended" };
        }

        private QRCodeData NewQRCode()
        {
            string code = Guid.NewGuid().ToString("N");
            _state.QRCodes[code] = string.Empty;
            return new QRCodeData { code = code, png_url = BaseUrl + "/qrcode/" + code + ".png" };
        }

        private QRCodeResult QRCodeState(string code)
        {
            string token;
            if (code == null || !_state.QRCodes.TryGetValue(code, out token) || token == string.Empty)
            {
                return new QRCodeResult { Success = string.Empty };
            }
            return new QRCodeResult { Success = BaseUrl + "/user/info?auth_token=" + token };
        }

        /// <summary>
        /// Stand-in only: what the phone does when its signed-in user confirms a shown code.
        /// </summary>
        private LoginResult ConfirmQRCode(string code, string userName, string password)
        {
            SeedUser user = _state.Users.FirstOrDefault(u => u.UserName == userName && u.Password == password);
            if (user == null || code == null || !_state.QRCodes.ContainsKey(code))
            {
                return new LoginResult { Success = false, Message = "code or user not known" };
            }
            _state.QRCodes[code] = NewSession(user);
            return new LoginResult { Success = true, Message = "confirmed" };
        }

        private void CallWcf(HttpListenerContext context, string method, string[] args)
        {
            switch (method)
            {
                case "GetToolDetails":
                    SeedTool tool = _state.Tools.FirstOrDefault(t => t.ID.ToString() == args[0]);
                    Reply(context, tool == null ? 404 : 200, tool == null ? null : ToDetails(tool));
                    return;
                case "GetClientVersion":
                    Reply(context, 200, new LoginResult { Success = true, Message = _state.ClientVersion, Url = BaseUrl + "/client/update" });
                    return;
            }
            SeedUser user = SignedIn(args[0]);
            if (user == null && args[0] != null && _state.ClientTokens.ContainsKey(args[0]))
            {
                user = _state.Users.First(u => u.UserName == _state.ClientTokens[args[0]]);
            }
            if (user == null)
            {
                Reply(context, 401, new ClientTokenResult { status = false, info = "unknown token" });
                return;
            }
            switch (method)
            {
                case "GetAllTool":
                    Reply(context, 200, new ToolKits
                    {
                        Tools = ToTools(user.Tools),
                        Developers = ToTools(user.Developer),
                        Histories = ToTools(user.Log),
                        Notices = _state.Notices.Select(n => new Notice { Ad_Name = n }).ToList(),
                        Is_developer = user.Is_developer,
                        status = user.status,
                        info = _state.ClientVersion
                    });
                    return;
                case "GetClientToken":
                    string clientToken = Guid.NewGuid().ToString("N");
                    _state.ClientTokens[clientToken] = user.UserName;
                    Reply(context, 200, new ClientTokenResult { status = true, info = clientToken });
                    return;
                case "SendError":
                    File.AppendAllText(Path.Combine(_dataFolder, "errors.log"), DateTime.Now.ToString("s") + "\t" + user.UserName + "\t" + args[1] + Environment.NewLine, Encoding.UTF8);
                    Reply(context, 200, new ClientTokenResult { status = true, info = "error logged" });
                    return;
                case "ErrorInfo":
                    // The tool-authorization check is a licence check: the stand-in always refuses it.
                    Reply(context, 200, new ToolCodeResult { status = false, info = "tool authorization refused" });
                    return;
            }
            Reply(context, 404, new ClientTokenResult { status = false, info = "no such method: " + method });
        }

        private string NewSession(SeedUser user)
        {
            string token = Guid.NewGuid().ToString("N");
            _state.Sessions[token] = user.UserName;
            return token;
        }

        private SeedUser SignedIn(string token)
        {
            string userName;
            if (token == null || !_state.Sessions.TryGetValue(token, out userName))
            {
                return null;
            }
            return _state.Users.First(u => u.UserName == userName);
        }

        private static User ToUser(SeedUser user, string token)
        {
            if (user == null)
            {
                return null;
            }
            return new User { ID = new Guid(user.ID), UserName = user.UserName, UserNick = user.UserNick, HeaderUrl = user.HeaderUrl, Token = token };
        }

        private List<Tool> ToTools(List<int> ids)
        {
            return ids.Select(id => _state.Tools.First(t => t.ID == id)).Select(t => new Tool
            {
                UsingId = t.ID, TID = t.ID, Name = t.Name, Ico = t.Ico, Summary = t.Summary, Version = t.Version, Category = t.Category
            }).ToList();
        }

        private ToolDetails ToDetails(SeedTool t)
        {
            return new ToolDetails
            {
                ID = t.ID, Name = t.Name, Ico = t.Ico, Username = t.Username, Is_original = t.Is_original, Author = t.Author,
                Update_time = DateTime.Parse(t.Update_time), Category = t.Category, Star = t.Star, Zan = t.Zan,
                Total_using = t.Total_using, Summary = t.Summary, Comment_num = t.Comment_num, J_url = BaseUrl + "/Tool/index/" + t.ID
            };
        }

        /// <summary>
        /// Reads a URL-encoded form. System.Web's HttpUtility is not used: under Mono it swaps the
        /// process's configuration for a web one, and the in-process client then loses its settings.
        /// </summary>
        private static void AddForm(NameValueCollection form, string text)
        {
            foreach (string pair in text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                form.Add(WebUtility.UrlDecode(equals < 0 ? pair : pair.Substring(0, equals)), equals < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(equals + 1)));
            }
        }

        private static void Reply(HttpListenerContext context, int status, object value)
        {
            context.Response.StatusCode = status;
            ReplyBytes(context, Encoding.UTF8.GetBytes(Json.Serialize(value)), "application/json; charset=utf-8");
        }

        private static void ReplyBytes(HttpListenerContext context, byte[] bytes, string contentType)
        {
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
