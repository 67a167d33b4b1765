/*
 * Runs repository calls against the shared server: sign-in, sign-out, QR sign-in, the tool
 * catalogue, uploads, both download modes, sharing, reports, deletion, client tokens and error
 * reports. All tests share one server and its stored state. Each file test therefore stores under
 * its own tool id ("31", "32", "33"), so its file lists hold only its own files. Most tests start
 * by signing in through the fixture to get a token. Store uploads a file and registers it, and the
 * test uses the returned code as the file id.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using BrineNix.ToolBox.Common;
using BrineNix.ToolBox.Model.Data;
using BrineNix.ToolBox.Model.Entity;
using BrineNix.ToolBox.Model.Repository;
using Xunit;

namespace BrineNix.ToolBox.Tests
{
    /// <summary>
    /// The model's server jobs, through the repositories as the program calls them, against the
    /// stand-in server.
    /// </summary>
    [Collection("server")]
    public class ServerJobTests
    {
        private readonly ServerFixture _server;

        /// <summary>
        /// xUnit passes in the collection's shared fixture.
        /// </summary>
        public ServerJobTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public async Task SignIn_FillsUserInfo_SignOutEndsToken_WrongPasswordIsRefused()
        {
            // A successful login fills in the nickname, the token, two tools and the developer
            // flag. Looking the user up by ID must return the same nickname.
            LoginResult login = await UserRepository.GetUserId("alice", "alice-pass", "client");
            Assert.True(login.Success);
            Assert.Equal("Alice", login.Data.UserNick);
            Assert.False(string.IsNullOrEmpty(login.Data.Token));
            Assert.Equal(2, login.Tools.Count);
            Assert.Equal(1, login.Is_developer);
            Assert.Equal("Alice", (await UserRepository.GetUserModel(login.Data.ID)).UserNick);

            Assert.True(await UserRepository.UserSignOut("alice"));
            // After sign-out the old token is refused, and the repository reports this as a
            // WebException.
            await Assert.ThrowsAsync<WebException>(() => ToolRepository.GetAllTool(login.Data.Token));

            // A wrong password gives an unsuccessful result with a message and no data, not an
            // exception.
            LoginResult wrong = await UserRepository.GetUserId("alice", "bad", "client");
            Assert.False(wrong.Success);
            Assert.False(string.IsNullOrEmpty(wrong.Message));
            Assert.Null(wrong.Data);
        }

        [Fact]
        public async Task QRSignIn_StateEmptyUntilConfirmed_ThenAddressSignsIn()
        {
            QRCodeData code = await UserRepository.GetQRCodeImage();
            using (var client = new WebClient())
            {
                byte[] png = client.DownloadData(code.png_url);
                // 0x89 is the first byte of the PNG signature.
                Assert.Equal(0x89, png[0]);
                // Until the code is confirmed, the state call gives an empty Success.
                Assert.True(string.IsNullOrEmpty((await UserRepository.GetQRCodeState(code)).Success));

                // The confirm endpoint's base address is stored encrypted in the app settings.
                // Posting the code with another account's credentials confirms the scan.
                client.UploadValues(EncryptHelper.Decrypt(System.Configuration.ConfigurationManager.AppSettings["getQRCodeUri"]) + "/qrcode/confirm",
                    new NameValueCollection { { "code", code.code }, { "userName", "bob" }, { "password", "bob-pass" } });
                // After confirmation, Success holds an address whose response names the confirming
                // user.
                string next = (await UserRepository.GetQRCodeState(code)).Success;
                Assert.Contains("\"UserName\":\"bob\"", client.DownloadString(next));
            }
        }

        [Fact]
        public async Task ToolCatalogue_AndToolDetails()
        {
            string token = await _server.SignIn();
            ToolKits kits = await ToolRepository.GetAllTool(token);
            Assert.Equal(new[] { "Batch Rename", "Mesh Cleaner" }, kits.Tools.Select(t => t.Name));
            Assert.Equal(2, kits.Developers.Single().TID);
            Assert.Equal(1, kits.Histories.Single().TID);
            Assert.Equal(2, kits.Notices.Count);
            Assert.True(kits.status);
            Assert.Equal(2, (await FileRepository.GetDeveloperToolList(token)).list.Single().TID);

            // ToolDetails is fetched by tool id alone, with no token.
            ToolDetails details = await ToolRepository.GetToolDetails("2");
            Assert.Equal("Mesh Cleaner", details.Name);
            Assert.Equal(2, details.Is_original);
            // The time is converted to local time before taking the date, so the check compares
            // the date in the local time zone.
            Assert.Equal(new DateTime(2026, 5, 20), details.Update_time.ToLocalTime().Date);
        }

        [Fact]
        public async Task UploadThenFastUpload_ListsTheFile_SpaceCountsIt_UnknownMd5Fails()
        {
            string token = await _server.SignIn();
            using (var folder = new TempFolder())
            {
                string file = folder.Path + "\\upload.txt";
                File.WriteAllText(file, "tool file contents");
                var progress = new List<double>();
                SpaceResult before = await FileRepository.FileSpace(token);

                // Upload reports progress ending at 100 and returns the file's MD5 in info.
                FileOperationResult upload = await FileRepository.FileUpload(token, file, progress.Add);
                Assert.True(upload.status);
                Assert.Equal(100, progress.Last());
                string md5 = MD5Helper.DoHashFile(file);
                Assert.Equal(md5, upload.info);

                // Fast upload registers the uploaded bytes by MD5 under the category and tool id,
                // and accepts an uppercase hash.
                FastUploadFileResult fast = await FileRepository.FileFastUpload(token, "tool", "31", "upload.txt", md5.ToUpper());
                Assert.True(fast.status);
                FileDetails listed = (await FileRepository.GetFileList(token, "tool", "31")).list.Single();
                Assert.Equal(fast.upload_code, listed.file_id);
                Assert.Equal("upload.txt", listed.name);
                Assert.Equal(md5, listed.fileMD5);

                SpaceResult after = await FileRepository.FileSpace(token);
                // "tool file contents" is 18 bytes, so the used space grows by 18.
                Assert.Equal(long.Parse(before.has_use) + 18, long.Parse(after.has_use));
                // The remaining space is the total minus the used space.
                Assert.Equal(long.Parse(after.total) - long.Parse(after.has_use), long.Parse(after.remain));

                // An MD5 the server does not know makes fast upload fail.
                Assert.False((await FileRepository.FileFastUpload(token, "tool", "31", "x.txt", new string('0', 32))).status);
            }
        }

        [Fact]
        public async Task Download_BothModes_BytesAndMd5Match_ProgressReaches100()
        {
            string token = await _server.SignIn();
            using (var folder = new TempFolder())
            {
                string fileId = await Store(token, folder.Path, "32", "model.bin", "mesh data");
                // The download is attempted only after FileOpen reports success.
                Assert.True((await FileRepository.FileOpen(token, fileId, true)).status);
                string target = Path.Combine(folder.Path, "down");
                Directory.CreateDirectory(target);

                var cmpProgress = new List<double>();
                // This overload has no MD5 and returns its result directly, without awaiting.
                Assert.True(FileRepository.FileDownload(token, target, fileId, "model.bin", cmpProgress.Add));
                Assert.Equal("mesh data", File.ReadAllText(Path.Combine(target, "model.bin")));
                Assert.Equal(100, cmpProgress.Last());

                // Overwriting the file with stale text makes the MD5 overload download again
                // instead of returning early.
                File.WriteAllText(Path.Combine(target, "model.bin"), "stale");
                var fcpProgress = new List<double>();
                string md5 = MD5Helper.DoHashFile(Path.Combine(folder.Path, "model.bin"));
                Assert.True(await FileRepository.FileDownload(token, target, fileId, "model.bin", md5, false, fcpProgress.Add));
                Assert.Equal(md5, MD5Helper.DoHashFile(Path.Combine(target, "model.bin")));
                Assert.Equal(100, fcpProgress.Max());
                // The ".666666" file must not be left behind after a successful download.
                Assert.False(File.Exists(Path.Combine(target, "model.bin.666666")));

                // An unknown file id gives false, not an exception.
                Assert.False(FileRepository.FileDownload(token, target, "999", "none.bin", v => { }));
            }
        }

        [Fact]
        public async Task Share_Report_Delete()
        {
            string token = await _server.SignIn();
            using (var folder = new TempFolder())
            {
                string fileId = await Store(token, folder.Path, "33", "shared.txt", "shared text");

                FileOperationResult share = await FileRepository.FileShare(token, fileId);
                Assert.True(share.status);
                using (var client = new WebClient())
                {
                    // Both the long and the short link serve the stored text.
                    Assert.Equal("shared text", client.DownloadString(share.url_long));
                    Assert.Equal("shared text", client.DownloadString(share.url_short));
                }

                Assert.True((await FileRepository.FileReport(token, fileId, "spam", "not a tool")).status);
                // Reporting the same file twice is refused, with "already reported" in info.
                FileOperationResult again = await FileRepository.FileReport(token, fileId, "spam", "still not");
                Assert.False(again.status);
                Assert.Equal("already reported", again.info);

                string bob = await _server.SignIn("bob", "bob-pass");
                // Another user cannot delete the file. The owner can, and afterwards the list for
                // tool 33 is empty.
                Assert.False((await FileRepository.FileDelete(bob, fileId)).status);
                Assert.True((await FileRepository.FileDelete(token, fileId)).status);
                Assert.Empty((await FileRepository.GetFileList(token, "tool", "33")).list);
            }
        }

        [Fact]
        public async Task ClientToken_AndErrorReport_UnknownTokenRefused()
        {
            string token = await _server.SignIn();
            ClientTokenResult client = await ToolRepository.GetClientToken(token);
            Assert.True(client.status);

            // The client token from GetClientToken is used to send the error, and the server
            // appends the report to errors.log in its data folder.
            Assert.True((await ToolRepository.SendError(client.info, "crash at start")).status);
            Assert.Contains("crash at start", File.ReadAllText(Path.Combine(_server.DataFolder, "errors.log")));
            // An unknown token makes SendError throw.
            await Assert.ThrowsAsync<WebException>(() => ToolRepository.SendError("unknown", "x"));
        }

        [Fact]
        public async Task ToolAuthorizationCheck_IsRefused()
        {
            string token = await _server.SignIn();
            // The server refuses this check for tool "1".
            ToolCodeResult result = await ToolRepository.GetErrorInfo(token, "1", "1");
            Assert.False(result.status);
        }

        /// <summary>
        /// Uploads the file with progress ignored, then registers it by its MD5 under category
        /// "tool". Returns the upload code, which later calls use as the file id.
        /// </summary>
        private static async Task<string> Store(string token, string folder, string tid, string name, string text)
        {
            string file = Path.Combine(folder, name);
            File.WriteAllText(file, text);
            await FileRepository.FileUpload(token, file, v => { });
            return (await FileRepository.FileFastUpload(token, "tool", tid, name, MD5Helper.DoHashFile(file))).upload_code;
        }
    }
}
