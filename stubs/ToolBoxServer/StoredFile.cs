namespace ToolBoxServer
{
    /// <summary>
    /// A file in a user's space. Upload stores the bytes (Type and Tid empty); fast upload links
    /// stored bytes into a type and tid under a new id.
    /// </summary>
    public class StoredFile
    {
        public string file_id { get; set; }
        public string Owner { get; set; }
        public string Type { get; set; }
        public string Tid { get; set; }
        public string name { get; set; }
        public string fileMD5 { get; set; }
        public long size { get; set; }
        public string update_time { get; set; }
        public bool Is_public { get; set; }
    }
}
