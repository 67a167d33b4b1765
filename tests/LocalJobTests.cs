/*
 * Tests model jobs that need no server: mapping DTOs to entities, saving encrypted history,
 * extracting zips with overwrite, and skipping a download when the local file already matches.
 * Tests that touch files open a TempFolder first, so relative paths such as "History" resolve
 * inside a fresh directory. The class is in no collection. Parallel runs are turned off for the
 * whole assembly, which keeps its changes to the current directory from clashing with other tests.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using BrineNix.ToolBox.Common;
using BrineNix.ToolBox.Model;
using BrineNix.ToolBox.Model.Data;
using BrineNix.ToolBox.Model.Entity;
using BrineNix.ToolBox.Model.Repository;
using Xunit;

namespace BrineNix.ToolBox.Tests
{
    /// <summary>
    /// The model's jobs that need no server.
    /// </summary>
    public class LocalJobTests
    {
        [Fact]
        public void MapsToList_MapsEachElement_NullListEmpty_NullElementBlank()
        {
            var dtos = new List<ToolDto> { new ToolDto { UsingId = 3, TId = 7, Name = "Cut", Version = "1.2" }, null };
            // A null element still maps, to a Tool with default values, so the count stays 2. TId
            // maps to TID, and Name and Version are copied.
            List<Tool> tools = dtos.MapsToList();
            Assert.Equal(2, tools.Count);
            Assert.Equal(7, tools[0].TID);
            Assert.Equal("Cut", tools[0].Name);
            Assert.Equal("1.2", tools[0].Version);
            Assert.Equal(0, tools[1].TID);
            Assert.Null(tools[1].Name);

            // The extension method is called on a null list and gives an empty list, not an
            // exception.
            Assert.Empty(((List<ToolDto>)null).MapsToList());
            Assert.Empty(((List<NoticeDto>)null).MapsToList());
            List<Notice> notices = new List<NoticeDto> { new NoticeDto { Ad_Name = "news" }, null }.MapsToList();
            Assert.Equal("news", notices[0].Ad_Name);
            Assert.Null(notices[1].Ad_Name);
        }

        [Fact]
        public async System.Threading.Tasks.Task History_SavedThenLoaded_UnreadableFileGivesEmptyList()
        {
            using (var folder = new TempFolder())
            {
                // No History file exists yet, so loading gives an empty list.
                Assert.Empty(await ToolRepository.LoadHistory());

                ToolRepository.SaveHistory(new List<Tool> { new Tool { TID = 5, Name = "画笔" }, new Tool { TID = 6 } });
                // SaveHistory writes "History" in the current directory in encrypted form.
                // Decrypting it must give back the non-ASCII name unchanged.
                Assert.Contains("画笔", EncryptHelper.Decrypt(File.ReadAllText(Path.Combine(folder.Path, "History"))));
                // Loading keeps the saved order.
                List<Tool> loaded = await ToolRepository.LoadHistory();
                Assert.Equal(2, loaded.Count);
                Assert.Equal("画笔", loaded[0].Name);
                Assert.Equal(6, loaded[1].TID);

                File.WriteAllText(Path.Combine(folder.Path, "History"), "not encrypted");
                // Content that cannot be decrypted gives an empty list instead of an exception.
                Assert.Empty(await ToolRepository.LoadHistory());
            }
        }

        [Fact]
        public void UnZip_WithIsDeleteFile_ReplacesFilesAlreadyThere()
        {
            using (var folder = new TempFolder())
            {
                string zip = Path.Combine(folder.Path, "tool.zip");
                // The nested usings dispose the writer before the archive, so the entry text is
                // written before the zip is closed.
                using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(archive.CreateEntry("a.txt").Open()))
                {
                    writer.Write("new");
                }
                // A trailing separator is needed because the test joins file names onto target by
                // plain concatenation.
                string target = Path.Combine(folder.Path, "out") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(target);
                File.WriteAllText(target + "a.txt", "old");

                // With isDeleteFile false, an existing a.txt makes extraction throw.
                Assert.ThrowsAny<IOException>(() => FileRepository.UnZip(zip, target, false));
                Assert.True(FileRepository.UnZip(zip, target, true));
                Assert.Equal("new", File.ReadAllText(target + "a.txt"));

                string bare = Path.Combine(folder.Path, "bare");
                Directory.CreateDirectory(bare);
                File.WriteAllText(Path.Combine(bare, "a.txt"), "old");
                // A folder without a trailing separator must extract correctly as well.
                Assert.True(FileRepository.UnZip(zip, bare, true));
                Assert.Equal("new", File.ReadAllText(Path.Combine(bare, "a.txt")));
            }
        }

        [Fact]
        public async System.Threading.Tasks.Task FcpDownload_FileAlreadyThereWithSameMd5_IsTrueWithoutAsking()
        {
            using (var folder = new TempFolder())
            {
                string file = Path.Combine(folder.Path, "kept.bin");
                File.WriteAllBytes(file, Encoding.UTF8.GetBytes("kept"));
                string md5 = MD5Helper.DoHashFile(file);
                
                // The local file already has this MD5. The uppercase hash shows the check ignores
                // case, and the call returns true without using the token or reporting progress.
                bool result = await FileRepository.FileDownload("no-token", folder.Path, "1", "kept.bin", md5.ToUpper(), false, v => { });
                Assert.True(result);
                Assert.Equal("kept", File.ReadAllText(file));
            }
        }
    }
}
