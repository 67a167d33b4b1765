/*
 * Console walk-through of the model library that reuses the sign-in's token for the tool, file,
 * share and space calls before signing out. The exit code reports the outcome: 2 for wrong
 * arguments, 1 for a failed sign-in or a download whose MD5 differs, 0 when the downloaded copy
 * matches the original.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrineNix.ToolBox.Common;
using BrineNix.ToolBox.Model.Data;
using BrineNix.ToolBox.Model.Entity;
using BrineNix.ToolBox.Model.Repository;

namespace ToolBoxExample
{
    /// <summary>
    /// The model library's example: against a running stand-in server it signs in, lists the
    /// user's tools, shows a tool's details, uploads a file, lists the files, downloads the file
    /// back and compares the MD5, shares it, prints the space and signs out.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: ToolBoxExample.exe FILE_TO_UPLOAD DOWNLOAD_FOLDER");
                return 2;
            }
            // Both paths are made absolute before use, and .Result blocks Main until the async run
            // has finished.
            return Run(Path.GetFullPath(args[0]), Path.GetFullPath(args[1])).Result;
        }

        private static async Task<int> Run(string file, string folder)
        {
            LoginResult login = await UserRepository.GetUserId("alice", "alice-pass", "client");
            // The ?. keeps a failed sign-in, whose Data may be null, from throwing before Success
            // is checked.
            Console.WriteLine("sign-in: " + login.Success + " " + login.Message + ", user " + login.Data?.UserNick);
            if (!login.Success)
            {
                return 1;
            }
            string token = login.Data.Token;

            ToolKits kits = await ToolRepository.GetAllTool(token);
            Console.WriteLine("tools: " + string.Join(", ", kits.Tools.Select(t => t.TID + " " + t.Name)));
            // Details are fetched for the first listed tool only.
            ToolDetails details = await ToolRepository.GetToolDetails(kits.Tools[0].TID.ToString());
            Console.WriteLine("details: " + details.Name + " by " + details.Author + ", " + details.Star + " stars, " + details.Summary);

            string name = Path.GetFileName(file);
            FileOperationResult upload = await FileRepository.FileUpload(token, file, p => { });
            Console.WriteLine("upload: " + upload.status + " " + upload.info);
            // The fast upload registers the file under the tool's ID by name and MD5; its
            // upload_code is the file id that the download and share calls use.
            FastUploadFileResult fast = await FileRepository.FileFastUpload(token, "tool", details.ID.ToString(), name, MD5Helper.DoHashFile(file));
            Console.WriteLine("fast upload: " + fast.status + ", file id " + fast.upload_code);

            FileResult list = await FileRepository.GetFileList(token, "tool", details.ID.ToString());
            Console.WriteLine("files: " + string.Join(", ", list.list.Select(f => f.file_id + " " + f.name + " (" + f.size + " bytes)")));

            Directory.CreateDirectory(folder);
            bool downloaded = FileRepository.FileDownload(token, folder, fast.upload_code, name, p => { });
            // The && skips hashing when the download failed, since the local file may then be
            // missing.
            bool same = downloaded && MD5Helper.DoHashFile(Path.Combine(folder, name)) == MD5Helper.DoHashFile(file);
            Console.WriteLine("download: " + downloaded + ", MD5 matches: " + same);

            FileOperationResult share = await FileRepository.FileShare(token, fast.upload_code);
            Console.WriteLine("share: " + share.url_short + " " + share.url_long);
            SpaceResult space = await FileRepository.FileSpace(token);
            Console.WriteLine("space: total " + space.total + ", used " + space.has_use + ", remaining " + space.remain);

            Console.WriteLine("sign-out: " + await UserRepository.UserSignOut("alice"));
            // The exit code is 0 only when the round-tripped file matches the original.
            return same ? 0 : 1;
        }
    }
}
