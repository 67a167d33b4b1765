using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using BrineNix.ToolBox.Model.Data;

namespace ToolBoxServer
{
    /// <summary>
    /// The file addresses. Bytes are kept once per MD5 under blobs/ in the data folder.
    /// </summary>
    public partial class ToolBoxServer
    {
        private FileResult FileList(string type, string tid)
        {
            return new FileResult
            {
                status = true,
                info = string.Empty,
                list = _state.Files.Where(f => f.Type == type && f.Tid == tid).Select(f => new FileDetails
                {
                    file_id = f.file_id, name = f.name, fileMD5 = f.fileMD5, size = f.size.ToString(), ext = Path.GetExtension(f.name),
                    update_time = DateTime.Parse(f.update_time), username = f.Owner, Is_public = f.Is_public
                }).ToList()
            };
        }

        /// <summary>
        /// Multipart upload: auth_token and one file part; the bytes go into the user's space.
        /// </summary>
        private void Upload(HttpListenerContext context, byte[] body)
        {
            string contentType = context.Request.ContentType ?? string.Empty;
            byte[] boundary = Encoding.UTF8.GetBytes("--" + contentType.Substring(contentType.IndexOf("boundary=") + 9));
            string token = null, fileName = null;
            byte[] content = null;
            int start = IndexOf(body, boundary, 0);
            while (start >= 0)
            {
                int headerStart = start + boundary.Length + 2;
                int next = IndexOf(body, boundary, headerStart);
                int headerEnd = IndexOf(body, Encoding.UTF8.GetBytes("\r\n\r\n"), headerStart);
                if (next < 0 || headerEnd < 0 || headerEnd > next)
                {
                    break;
                }
                string headers = Encoding.UTF8.GetString(body, headerStart, headerEnd - headerStart);
                byte[] value = new byte[next - 2 - (headerEnd + 4)];
                Buffer.BlockCopy(body, headerEnd + 4, value, 0, value.Length);
                if (headers.Contains("name=\"auth_token\""))
                {
                    token = Encoding.UTF8.GetString(value);
                }
                else if (headers.Contains("filename=\""))
                {
                    int nameStart = headers.IndexOf("filename=\"") + 10;
                    fileName = headers.Substring(nameStart, headers.IndexOf('"', nameStart) - nameStart);
                    fileName = fileName.Substring(fileName.LastIndexOfAny(new[] { '/', '\\' }) + 1);
                    content = value;
                }
                start = next;
            }
            SeedUser user = SignedIn(token);
            if (user == null)
            {
                Reply(context, 401, new FileOperationResult { status = false, info = "unknown token" });
                return;
            }
            if (content == null)
            {
                Reply(context, 200, new FileOperationResult { status = false, info = "no file in the upload" });
                return;
            }
            if (Used(user) + content.Length > _state.Quota)
            {
                Reply(context, 200, new FileOperationResult { status = false, info = "not enough space" });
                return;
            }
            string md5;
            using (MD5 hash = MD5.Create())
            {
                md5 = string.Concat(hash.ComputeHash(content).Select(b => b.ToString("x2")));
            }
            File.WriteAllBytes(Path.Combine(_dataFolder, "blobs", md5), content);
            AddFile(user, string.Empty, string.Empty, fileName, md5, content.Length);
            Reply(context, 200, new FileOperationResult { status = true, info = md5 });
        }

        /// <summary>
        /// Links bytes already in the user's space, found by MD5, into a type and tid.
        /// </summary>
        private FastUploadFileResult FastUpload(SeedUser user, NameValueCollection form)
        {
            StoredFile stored = _state.Files.FirstOrDefault(f => f.Owner == user.UserName && string.Equals(f.fileMD5, form["md5"], StringComparison.OrdinalIgnoreCase));
            if (stored == null)
            {
                return new FastUploadFileResult { status = false, info = "no stored file has that md5" };
            }
            string name = form["name"];
            StoredFile linked = AddFile(user, form["type"], form["tid"], name, stored.fileMD5, stored.size);
            return new FastUploadFileResult
            {
                status = true, info = "linked", upload_code = linked.file_id, original = name, size = linked.size.ToString(),
                title = Path.GetFileNameWithoutExtension(name), type = Path.GetExtension(name)
            };
        }

        /// <summary>
        /// Gives a client token for the file; with format=url the address that serves it.
        /// </summary>
        private object Open(SeedUser user, NameValueCollection form)
        {
            StoredFile file = _state.Files.FirstOrDefault(f => f.file_id == form["file_id"]);
            if (file == null)
            {
                return new FileOperationResult { status = false, info = "no such file" };
            }
            if (form["is_public"] != null && file.Owner == user.UserName)
            {
                file.Is_public = bool.Parse(form["is_public"]);
            }
            string ticket = Guid.NewGuid().ToString("N");
            _state.Tickets[ticket] = file.file_id;
            if (form["format"] == "url")
            {
                return new FileOperationResult { status = true, info = BaseUrl + "/file/download?client_token=" + ticket };
            }
            return new ClientTokenResult { status = true, info = ticket };
        }

        /// <summary>
        /// Serves the bytes with the file's name, for a download ticket or for file_id with a
        /// sign-in token.
        /// </summary>
        private void Download(HttpListenerContext context, NameValueCollection form)
        {
            string fileId = null;
            if (form["client_token"] != null)
            {
                _state.Tickets.TryGetValue(form["client_token"], out fileId);
            }
            else if (SignedIn(form["auth_token"]) != null)
            {
                fileId = form["file_id"];
            }
            StoredFile file = _state.Files.FirstOrDefault(f => f.file_id == fileId);
            if (file == null)
            {
                Reply(context, 404, new FileOperationResult { status = false, info = "no such file or ticket" });
                return;
            }
            context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + WebUtility.UrlEncode(file.name) + "\"");
            ReplyBytes(context, File.ReadAllBytes(Path.Combine(_dataFolder, "blobs", file.fileMD5)), "application/octet-stream");
        }

        private FileOperationResult Delete(SeedUser user, string fileId)
        {
            int removed = _state.Files.RemoveAll(f => f.file_id == fileId && f.Owner == user.UserName);
            return new FileOperationResult { status = removed > 0, info = removed > 0 ? "deleted" : "no such file of yours" };
        }

        private FileOperationResult Share(string fileId)
        {
            if (!_state.Files.Any(f => f.file_id == fileId))
            {
                return new FileOperationResult { status = false, info = "no such file" };
            }
            string ticket = Guid.NewGuid().ToString("N");
            _state.Tickets[ticket] = fileId;
            string code = ticket.Substring(0, 8);
            _state.Shares[code] = ticket;
            return new FileOperationResult
            {
                status = true, info = "shared", url_short = BaseUrl + "/s/" + code, url_long = BaseUrl + "/file/download?client_token=" + ticket
            };
        }

        private FileOperationResult Report(SeedUser user, string fileId, string contentType)
        {
            if (!_state.Files.Any(f => f.file_id == fileId))
            {
                return new FileOperationResult { status = false, info = "no such file" };
            }
            string key = user.UserName + "|" + fileId;
            if (_state.Reports.Contains(key))
            {
                return new FileOperationResult { status = false, info = "already reported" };
            }
            _state.Reports.Add(key);
            return new FileOperationResult { status = true, info = "reported: " + contentType };
        }

        private SpaceResult Space(SeedUser user)
        {
            long used = Used(user);
            return new SpaceResult { status = true, total = _state.Quota.ToString(), has_use = used.ToString(), remain = (_state.Quota - used).ToString() };
        }

        /// <summary>
        /// Bytes the user's files take, each MD5 counted once.
        /// </summary>
        private long Used(SeedUser user)
        {
            return _state.Files.Where(f => f.Owner == user.UserName).GroupBy(f => f.fileMD5).Sum(g => g.First().size);
        }

        private StoredFile AddFile(SeedUser user, string type, string tid, string name, string md5, long size)
        {
            var file = new StoredFile
            {
                file_id = (_state.NextFileId++).ToString(), Owner = user.UserName, Type = type, Tid = tid, name = name,
                fileMD5 = md5, size = size, update_time = DateTime.Now.ToString("s")
            };
            _state.Files.Add(file);
            return file;
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                {
                    j++;
                }
                if (j == pattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
