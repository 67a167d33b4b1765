using System.Collections.Generic;

namespace ToolBoxServer
{
    /// <summary>
    /// Everything the stand-in server knows, saved as state.json in its data folder; the first
    /// start copies the users, tools, notices, quota and client version from seed.json.
    /// </summary>
    public class ServerState
    {
        public string ClientVersion { get; set; }
        public long Quota { get; set; }
        public List<string> Notices { get; set; } = new List<string>();
        public List<SeedUser> Users { get; set; } = new List<SeedUser>();
        public List<SeedTool> Tools { get; set; } = new List<SeedTool>();
        /// <summary>sign-in token to user name</summary>
        public Dictionary<string, string> Sessions { get; set; } = new Dictionary<string, string>();
        /// <summary>client token to user name</summary>
        public Dictionary<string, string> ClientTokens { get; set; } = new Dictionary<string, string>();
        /// <summary>download ticket (from open or share) to file id</summary>
        public Dictionary<string, string> Tickets { get; set; } = new Dictionary<string, string>();
        /// <summary>short share code to download ticket</summary>
        public Dictionary<string, string> Shares { get; set; } = new Dictionary<string, string>();
        /// <summary>QR code to the sign-in token it was confirmed with, empty until then</summary>
        public Dictionary<string, string> QRCodes { get; set; } = new Dictionary<string, string>();
        public List<StoredFile> Files { get; set; } = new List<StoredFile>();
        /// <summary>"user|file id" of each report made</summary>
        public List<string> Reports { get; set; } = new List<string>();
        public int NextFileId { get; set; } = 1;
    }
}
