/*
 * Runs one ToolBoxServer for the whole "server" collection. It starts before the first test and
 * stops after the last, and then its data folder is deleted. SignIn gets a token through the same
 * repository call the program uses. The port must match the one in the tests' App.config.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using BrineNix.ToolBox.Model.Data;
using BrineNix.ToolBox.Model.Repository;
using Xunit;

namespace BrineNix.ToolBox.Tests
{
    /// <summary>
    /// Starts the stand-in server on 127.0.0.1:18081, where the tests' App.config points, with a
    /// fresh data folder.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        /// <summary>
        /// The GUID gives each run a fresh data folder.
        /// </summary>
        public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "toolbox-server-" + Guid.NewGuid().ToString("N"));

        public ToolBoxServer.ToolBoxServer Server { get; }

        public ServerFixture()
        {
            // The server is started in the constructor, so it is ready before any test runs.
            Server = new ToolBoxServer.ToolBoxServer(18081, DataFolder);
            Server.Start();
        }

        public async Task<string> SignIn(string userName = "alice", string password = "alice-pass")
        {
            // If sign-in fails, Data is null, so reading Token throws.
            LoginResult login = await UserRepository.GetUserId(userName, password, "client");
            return login.Data.Token;
        }

        public void Dispose()
        {
            // The server is stopped before its folder is deleted.
            Server.Stop();
            Directory.Delete(DataFolder, true);
        }
    }

    /// <summary>
    /// The name ties this fixture to classes marked [Collection("server")]. xUnit creates one
    /// shared instance for them.
    /// </summary>
    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
