/*
 * Wraps a remote file service and local zip extraction for the tool box. Most methods follow one
 * pattern: read an encrypted base address from app settings, decrypt it, append an endpoint path,
 * POST form parameters that always include auth_token, then read the UTF-8 JSON reply into a
 * result type with the shared serializer. The async methods run that blocking work inside
 * TaskEx.Run so callers can await it, and most let a WebException escape to the caller. Upload and
 * the fcp download are the exceptions, and they turn failures into a result or false instead.
 * UnZip and IsInsideFolder work only on the local file system.
 */
using BrineNix.ToolBox.Common;
using BrineNix.ToolBox.Https;
using BrineNix.ToolBox.Model.Data;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace BrineNix.ToolBox.Model.Repository
{
    /// <summary>
    /// 全部文件操作
    /// </summary>
    public partial class FileRepository
    {
        /// <summary>
        /// One serializer instance is shared by every method, including those running at the same
        /// time on thread-pool tasks.
        /// </summary>
        static JavaScriptSerializer Serializer = new JavaScriptSerializer();
        /// <summary>
        /// 文件列表获取
        /// </summary>
        public static async Task<FileResult> GetFileList(string token, string type, string tid)
        {
            // The HTTP request and the read are blocking, so the whole sequence runs on a pool
            // thread and the returned task completes with the deserialized list.
            return await TaskEx.Run(() => {
                // The base address is read from config and decrypted on every call, so a changed
                // setting takes effect without restarting, and a missing key fails here before any
                // request is sent.
                string url = $"{EncryptHelper.Decrypt(ConfigurationManager.AppSettings["SMPDomain_API"])}/file/list";
                var parameters = new Dictionary<string, string>();
                parameters.Add("auth_token", token);
                parameters.Add("type", type);
                parameters.Add("tid", tid);
                try
                {
                    // Only the form parameters are supplied, and every other argument is passed as
                    // null, the same as the other POST calls in this class.
                    var response = HttpHelper.PostHttpResponse(url, null, parameters, null, null);
                    // The body is read to the end as UTF-8 before deserializing, so a large reply
                    // is held fully in memory.
                    using (var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        string body = sr.ReadToEnd();
                        var result = Serializer.Deserialize<FileResult>(body);
                        return result;
                    }
                }
                catch (WebException ex)
                {
                    // Rethrowing sends the network failure to whoever awaits the task. Exceptions
                    // of other types, such as JSON parse errors, are not caught and fault the task
                    // as well.
                    throw ex;
                }
            });
        }
        /// <summary>
        /// 开发者工具列表获取
        /// </summary>
        public static async Task<DeveloperToolResult> GetDeveloperToolList(string token)
        {
            return await TaskEx.Run(() => {
                var result = new DeveloperToolResult();
                string url = $"{EncryptHelper.Decrypt(ConfigurationManager.AppSettings["SMPDomain_API"])}/developer/tool/list";
                var parameters = new Dictionary<string, string>();
                parameters.Add("auth_token", token);
                try
                {
                    var response = HttpHelper.PostHttpResponse(url, null, parameters, null, null);
                    using (var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        string body = sr.ReadToEnd();
                        // A reply that is not valid JSON for DeveloperToolResult throws here and
                        // is not caught.
                        result = Serializer.Deserialize <DeveloperToolResult>(body);
                        return result;
                    }
                }
                catch (WebException ex)
                {
                    throw ex;
                }
            });
        }
        /// <summary>
        /// 文件上传
        /// </summary>
        public static async Task<FileOperationResult> FileUpload(string code, string file, Action<double> progressBar)
        {
            return await TaskEx.Run(() => {
                var result = new FileOperationResult();
                string url = $"{EncryptHelper.Decrypt(ConfigurationManager.AppSettings["SMPDomain_API"])}/file/upload";
                var parameters = new Dictionary<string, string>();
                parameters.Add("auth_token", code);
                // The stream is opened before the try block. A missing or locked file therefore
                // throws straight out of the task instead of becoming a failed result, and the
                // finally block closes the stream only once it has opened.
                FileStream files = new FileStream(file, FileMode.Open, FileAccess.Read);
                try
                {
                    // The name sent to the server is the last backslash-separated segment. For
                    // example, "C:\\docs\\a.txt" gives "a.txt", while a path using only forward
                    // slashes is sent whole.
                    string[] fileArrs = file.Split('\\');
                    // The token is read back out of the dictionary, and progress values from the
                    // upload client go to the caller's callback unchanged.
                    string upResult = HttpUploadClient.Execute(url, parameters["auth_token"], files, fileArrs[fileArrs.Length - 1], (c) => progressBar(c));
                    result = Serializer.Deserialize<FileOperationResult>(upResult);
                    return result;
                }
                catch (WebException ex)
                {
                    // Unlike most methods here, a network error is reported inside the result with
                    // status false and the exception message in info, so callers must check status
                    // instead of catching.
                    result.status = false;
                    result.info = ex.Message;
                    return result;
                }
                finally
                {
                    files.Close();
                }
            });
        }
        /// <summary>
        /// 文件秒传
        /// </summary>
        public static async Task<FastUploadFileResult> FileFastUpload(string token, string type, string tid, string fileName,string fileMd5)
        {
            return await TaskEx.Run(() => {
                var result = new FastUploadFileResult();
                string url = $"{EncryptHelper.Decrypt(ConfigurationManager.AppSettings["SMPDomain_API"])}/file/fast/upload";
                var parameters = new Dictionary<string, string>();
                parameters.Add("auth_token", token);
                parameters.Add("type", type);
                parameters.Add("tid", tid);
                parameters.Add("name", fileName);
                // No file bytes are sent, only the name and its MD5, so the server's reply decides
                // whether the upload counts as done.
                parameters.Add("md5", fileMd5);
                try
                {
                    var response = HttpHelper.PostHttpResponse(url, null, parameters, null, null);
                    using (var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        string body = sr.ReadToEnd();
                        result = Serializer.Deserialize<FastUploadFileResult>(body);
                        return result;
                    }
                }
                catch (WebException ex)
                {
                    throw ex;
                }
            });
        }
        /// <summary>
        /// 文件下载（cmp模式）
        /// </summary>
        public static bool FileDownload(string token, string path, string file_id, string fileName, Action<double> progressBar)
        {
            // This overload is synchronous and blocks the calling thread for both the lookup and
            // the download.
            var result = new FileOperationResult();
            string url = $"{EncryptHelper.Decrypt(ConfigurationManager.AppSettings["SMPDomain_API"])}/file/open";
            var parameters = new Dictionary<string, string>();
            parameters.Add("file_id", file_id);
            parameters.Add("auth_token", token);
            // With format set to url, the reply's info field is used as the download address on
            // the next line.
            parameters.Add("format", "url");
            try
            {
                var response = HttpHelper.PostHttpResponse(url, null, parameters, null, null);
                using (var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    string body = sr.ReadToEnd();
                    result = Serializer.Deserialize<FileOperationResult>(body);
                    // The destination is built by joining path and fileName with a backslash. The
                    // bool returned by FileDownlad becomes this method's result.
                    var downloadResult = FileDownlad(result.info, path + "\\" + fileName, progressBar);
                    return downloadResult;
                }
            }
            catch (WebException ex)
            {
                // Only WebException maps to false. A bad JSON reply or an error thrown by
                // FileDownlad still propagates.
                return false;
            }
        }
        /// <summary>
        /// 文件下载(fcp模式)
        /// </summary>
        public static async Task<bool> FileDownload(string token, string path, string file_id, string fileName,string filemd5, bool cover, Action<double> progressBar)
        {
            return await TaskEx.Run(() => {
                var result = new FileOperationResult();

                // When cover is false, an existing local copy whose MD5 matches the expected hash
                // counts as a successful download and no request is made. When cover is true, the
                // file is always fetched again.
                if (!cover)
                {
                    // Despite its name, this holds the full target file path, not a folder.
                    var destFolder = path + "\\" + fileName;
                    if (File.Exists(destFolder))
                    {
                        string tempMd5 = MD5Helper.DoHashFile(destFolder);
                        // Both hashes are lower-cased before comparing, so "ABC1" and "abc1"
                        // match.
                        if (tempMd5.ToLower().Equals(filemd5.ToLower()))
                        {
                            return true;
                        }
                    }
                }

                string url = $"{EncryptHelper.Decrypt(ConfigurationManager.AppSettings["SMPDomain_API"])}/file/open";
                var parameters = new Dictionary<string, string>();
                parameters.Add("file_id", file_id);
                parameters.Add("auth_token", token);
                // If this preliminary /file/open request hits a network error, the method returns
                // false before any download starts.
                try
                {
                    var response = HttpHelper.PostHttpResponse(url, null, parameters, null, null);
                    using (var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        string body = sr.ReadToEnd();
                        result = Serializer.Deserialize<FileOperationResult>(body);
                    }
                }
                catch (WebException ex)
                {
                    return false;
                }

                // The download uses a separate configured address, Download_API, and sends the
                // target folder, the file id and the token.
                string urlFormat = $"{EncryptHelper.Decrypt(ConfigurationManager.AppSettings["Download_API"])}/file/download";
                var dictionaryParameters = new Dictionary<string, string>();
                dictionaryParameters.Add("path", path);
                dictionaryParameters.Add("file_id", file_id);
                dictionaryParameters.Add("auth_token", token);

                var downloadHelper = new MServer.Https.HttpClient.Client.AutoDownloadHelper();
                // The progress value from the helper is divided by 100 before it reaches the
                // callback. For example, 50 arrives as 0.5.
                var isS = downloadHelper.ExecutesAsync(urlFormat, dictionaryParameters, (c) => progressBar(c/100d));
                // Reading Result blocks this pool thread until the helper's asynchronous download
                // finishes.
                var issuccess = isS.Result;
                if (!issuccess)
                {
                    System.GC.Collect(); //垃圾回收,防止文件占用

                    return false;
                }
                var destFile = path + "\\" + fileName;
                //将临时文件改成原名
                var eeeFile = destFile + ".666666";
                try
                {
                    // File.Move throws when the destination already exists, so any old copy is
                    // deleted first. This is what lets a download with cover set overwrite the
                    // file.
                    if (File.Exists(destFile))
                    {
                        File.Delete(destFile);
                    }
                    File.Move(eeeFile, destFile);
                }
                catch (Exception ex)
                {
                    System.GC.Collect(); //垃圾回收,防止文件占用
                    return false;
                }

                return true;
            });
        }
        /// <summary>
        /// 文件删除
        /// </summary>
        public static async Task<FileOperationResult> FileDelete(string token, string file_id)
        {
            return await TaskEx.Run(() => {
                var result = new FileOperationResult();
                // Deletion is identified by file_id alone, and the server's status and info come
                // back in the result.
                string url = $"{EncryptHelper.Decrypt(ConfigurationManager.AppSettings["SMPDomain_API"])}/file/delete";
                var parameters = new Dictionary<string, string>();
                parameters.Add("file_id", file_id);
                parameters.Add("auth_token", token);
                try
                {
                    var response = HttpHelper.PostHttpResponse(url, null, parameters, null, null);
                    using (var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        string body = sr.ReadToEnd();
                        result = Serializer.Deserialize<FileOperationResult>(body);
                        return result;
                    }
                }
                catch (WebException ex)
                {
                    throw ex;
                }
            });
        }
        /// <summary>
        /// 文件举报
        /// </summary>
        public static async Task<FileOperationResult> FileReport(string token, string file_id, string content_type, string content)
        {
            return await TaskEx.Run(() => {
                var result = new FileOperationResult();
                string url = $"{EncryptHelper.Decrypt(ConfigurationManager.AppSettings["SMPDomain_API"])}/file/report";
                var parameters = new Dictionary<string, string>();
                parameters.Add("file_id", file_id);
                parameters.Add("content_type", content_type);
                // The report sends content_type and content exactly as given by the caller.
                parameters.Add("content", content);
                parameters.Add("auth_token", token);
                try
                {
                    var response = HttpHelper.PostHttpResponse(url, null, parameters, null, null);
                    using (var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        string body = sr.ReadToEnd();
                        result = Serializer.Deserialize<FileOperationResult>(body);
                        return result;
                    }
                }
                catch (WebException ex)
                {
                    throw ex;
                }
            });
        }
        /// <summary>
        /// 文件分享
        /// </summary>
        public static async Task<FileOperationResult> FileShare(string token, string file_id)
        {
            return await TaskEx.Run(() => {
                var result = new FileOperationResult();
                // The share endpoint is asked for a URL for the file, which the reply is expected
                // to carry in the result.
                string url = $"{EncryptHelper.Decrypt(ConfigurationManager.AppSettings["SMPDomain_API"])}/file/share/url";
                var parameters = new Dictionary<string, string>();
                parameters.Add("file_id", file_id);
                parameters.Add("auth_token", token);
                try
                {
                    var response = HttpHelper.PostHttpResponse(url, null, parameters, null, null);
                    using (var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        string body = sr.ReadToEnd();
                        result = Serializer.Deserialize<FileOperationResult>(body);
                        return result;
                    }
                }
                catch (WebException ex)
                {
                    throw ex;
                }
            });
        }
        /// <summary>
        /// 文件查询使用空间
        /// </summary>
        public static async Task<SpaceResult> FileSpace(string token)
        {
            return await TaskEx.Run(() =>
            {
                var result = new SpaceResult();
                string url = $"{EncryptHelper.Decrypt(ConfigurationManager.AppSettings["SMPDomain_API"])}/file/space";
                var parameters = new Dictionary<string, string>();
                parameters.Add("auth_token", token);
                try
                {
                    var response = HttpHelper.PostHttpResponse(url, null, parameters, null, null);
                    using (var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        string body = sr.ReadToEnd();
                        // SpaceResult is filled entirely from the server's JSON, and this method
                        // does no local calculation.
                        result = Serializer.Deserialize<SpaceResult>(body);
                        return result;
                    }
                }
                catch (WebException ex)
                {
                    throw ex;
                }
            });
        }
        /// <summary>
        /// client_token获取
        /// </summary>
        public static async Task<ClientTokenResult> FileOpen(string token, string file_id, bool is_public)
        {
            return await TaskEx.Run(() =>
            {
                var result = new ClientTokenResult();
                string url = $"{EncryptHelper.Decrypt(ConfigurationManager.AppSettings["SMPDomain_API"])}/file/open";
                var parameters = new Dictionary<string, string>();
                parameters.Add("auth_token", token);
                parameters.Add("file_id", file_id);
                // bool.ToString gives "True" or "False" with a capital first letter, which is the
                // exact text the server receives.
                parameters.Add("is_public", is_public.ToString());
                try
                {
                    var response = HttpHelper.PostHttpResponse(url, null, parameters, null, null);
                    using (var sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        string body = sr.ReadToEnd();
                        result = Serializer.Deserialize<ClientTokenResult>(body);
                        return result;
                    }
                }
                catch (WebException ex)
                {
                    throw ex;
                }
            });
        }
        /// <summary>
        /// 解压文件 解压的同时，删除压缩包
        /// </summary>
        public static bool UnZip(string str_UNZipFilePath, string str_UNZipFileToPath, bool IsDeleteFile)
        {

            // ZipFile.ExtractToDirectory throws an IOException when a file it would write already
            // exists. This pre-pass deletes such files so extraction can overwrite them. Without
            // IsDeleteFile, any clash makes the later call throw.
            if (IsDeleteFile)
            {
                //解压时，删除与解压目录相同的文件
                using (System.IO.FileStream fs = new FileStream(str_UNZipFilePath, FileMode.Open))
                using (ZipArchive ziparch = new ZipArchive(fs, ZipArchiveMode.Read))
                {
                    foreach (var zipArchiveEntry in ziparch.Entries)
                    {
                        // FullName uses the archive's own relative path. An entry such as
                        // "..\\x.txt" combines to a path outside the target folder.
                        string entryPath = Path.Combine(str_UNZipFileToPath, zipArchiveEntry.FullName);
                        // Entries whose resolved path falls outside the target folder are skipped,
                        // so this pass never deletes files outside it.
                        if (!IsInsideFolder(str_UNZipFileToPath, entryPath))
                        {
                            continue;
                        }
                        // Directory entries are never matched by File.Exists, so only existing
                        // files with the same name are removed.
                        if (File.Exists(entryPath))
                        {
                            File.Delete(entryPath);
                        }
                    }
                }
            }

            // Extraction is done in a second pass by reopening the archive by path, after the
            // first stream has been disposed.
            ZipFile.ExtractToDirectory(str_UNZipFilePath, str_UNZipFileToPath);
            // The method returns true whenever extraction does not throw. Every failure surfaces
            // as an exception, never as false.
            return true;
        }

        private static bool IsInsideFolder(string folder, string candidate)
        {
            // GetFullPath resolves ".." and relative parts, and an empty or null folder means the
            // current directory.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // The trailing separator stops a sibling folder with a longer name from matching. For
            // example, "C:\\out\\" is not a prefix of "C:\\output\\a.txt".
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(candidate);
            // The prefix check ignores case. For example, with folder "C:\\out", the candidate
            // "C:\\out\\..\\evil.txt" resolves to "C:\\evil.txt" and gives false.
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }
    }
}
