/*
 * Tests the application logic that runs without WPF. It covers resolving and storing the data
 * directory through an INI file, building the file-id list string, appending to the daily error
 * log, reading big-endian integers, copying between value holders and the update version check.
 * The class joins the "server" collection, so it shares one ServerFixture and the update check has
 * a running server to ask. Tests that write files redirect AppState.dataDirectory or the current
 * directory into a TempFolder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using App.Desktop;
using BrineNix.ToolBox.Common;
using BrineNix.ToolBox.Model.Data;
using Xunit;

namespace BrineNix.ToolBox.Tests
{
    /// <summary>
    /// The program's logic that does not need WPF, under Mono.
    /// </summary>
    [Collection("server")]
    public class AppLogicTests
    {
        [Fact]
        public void EnsureDataDirectory_WritesTheFallbackBack_AndKeepsTheStarterFile()
        {
            using (var folder = new TempFolder())
            {
                // dataDirectory is a static field that points at an INI file that does not exist
                // yet, so the first call is expected to fall back.
                AppState.dataDirectory = Path.Combine(folder.Path, "settings.ini");
                // The fallback is built from the drive plus a looked-up suffix, so it lies outside
                // the temp folder and must be removed by hand.
                string fallback = Computer.GetDrive() + StringLookup.Get(1092371565);
                try
                {
                    // A single call is expected to return the fallback, write it back under the
                    // looked-up section and key, and create the directory.
                    Assert.Equal(fallback, AppState.EnsureDataDirectory());
                    Assert.Equal(fallback, IniFileHelper.ReadFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092371545), AppState.dataDirectory));
                    Assert.True(Directory.Exists(fallback));
                }
                finally
                {
                    Directory.Delete(fallback, true);
                    // Removes the starter file that sits at the fallback plus the same suffix the
                    // second half of this test uses.
                    File.Delete(fallback + StringLookup.Get(1092371583));
                }

                string chosen = Path.Combine(folder.Path, "data");
                // Once a path is stored in the INI, EnsureDataDirectory must use it instead of the
                // fallback.
                IniFileHelper.WriteFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092371545), chosen, AppState.dataDirectory);
                Assert.Equal(chosen, AppState.EnsureDataDirectory());
                string starter = chosen + StringLookup.Get(1092371583);
                // Trim allows for a trailing line break after the expected starter content.
                Assert.Equal(StringLookup.Get(1092371600), File.ReadAllText(starter).Trim());
                File.WriteAllText(starter, "edited");
                // A second call must keep an existing starter file and not rewrite its contents.
                AppState.EnsureDataDirectory();
                Assert.Equal("edited", File.ReadAllText(starter));
            }
        }

        [Fact]
        public void BuildFileIdList_SeparatesAllButTheLast()
        {
            var files = new List<FileDetails> { new FileDetails { file_id = "7" }, new FileDetails { file_id = "9" } };
            string quote = StringLookup.Get(1092371520);
            // For ids 7 and 9 the expected string is the opening piece, a quote, 7, the separator,
            // a quote, 9, a quote, then the closing piece. The separator appears only between
            // elements.
            Assert.Equal(StringLookup.Get(1092371512) + quote + "7" + StringLookup.Get(1092371528) + quote + "9" + quote + StringLookup.Get(1092371537),
                AppState.BuildFileIdList(files));
            // An empty list gives only the opening and closing pieces.
            Assert.Equal(StringLookup.Get(1092371512) + StringLookup.Get(1092371537), AppState.BuildFileIdList(new List<FileDetails>()));
        }

        [Fact]
        public void ErrorLogger_AppendsTheExceptionToTodaysLog()
        {
            using (var folder = new TempFolder())
            {
                // The singleton logger is expected to write beneath the current directory, which
                // TempFolder has just set.
                string directory = folder.Path + StringLookup.Get(1092373335);
                try
                {
                    // The logged text must carry the message after its prefix and the inner
                    // exception's message. WriteLog then appends to the same day's file.
                    ErrorLogger.GetInstance().LogException(new InvalidOperationException("disk full", new IOException("inner cause")));
                    ErrorLogger.GetInstance().WriteLog("second entry");
                    string text = File.ReadAllText(directory + DateTime.Now.ToString(StringLookup.Get(1092373347)) + StringLookup.Get(1092373362));
                    Assert.Contains("ex.Message:disk full", text);
                    Assert.Contains("inner cause", text);
                    Assert.Contains("second entry", text);
                }
                finally
                {
                    Directory.Delete(directory, true);
                    File.Delete(directory + DateTime.Now.ToString(StringLookup.Get(1092373347)) + StringLookup.Get(1092373362));
                }
            }
        }

        [Fact]
        public void ByteBuffer_ReadsABigEndianInt32()
        {
            var buffer = new ByteBuffer(new byte[] { 0x01, 0x02, 0x03, 0x04 });
            // Reading most significant byte first turns 01 02 03 04 into 0x01020304.
            Assert.Equal(0x01020304, buffer.ReadBigEndianInt32());
        }

        [Fact]
        public void LongValue_TakesAnIntValue()
        {
            var source = new IntValue();
            source.Value(-7);
            source.Tag("t");
            var target = new LongValue();
            // Assign widens the int value to long and also copies the tag.
            target.Assign(source);
            Assert.Equal(-7L, target.Value());
            Assert.Equal("t", target.Tag());
        }

        [Fact]
        public void UpdateLauncher_FindsTheServersNewerVersion()
        {
            string version;
            // The server from the shared fixture answers. The call returns true and puts the
            // server's version in the out parameter.
            Assert.True(UpdateLauncher.InvokeHostCheck(out version));
            Assert.Equal("1.1.0.0", version);
        }
    }
}
