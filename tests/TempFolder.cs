using System;
using System.IO;

namespace BrineNix.ToolBox.Tests
{
    /// <summary>
    /// A fresh folder made the current directory for one test, restored and removed afterwards.
    /// </summary>
    public sealed class TempFolder : IDisposable
    {
        private readonly string _previous = Environment.CurrentDirectory;

        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "toolbox-" + Guid.NewGuid().ToString("N"));

        public TempFolder()
        {
            Directory.CreateDirectory(Path);
            Environment.CurrentDirectory = Path;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _previous;
            Directory.Delete(Path, true);
        }
    }
}
