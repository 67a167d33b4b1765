namespace ToolBoxServer
{
    /// <summary>
    /// A tool of the stand-in server with its details, as the seed file gives it.
    /// </summary>
    public class SeedTool
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Ico { get; set; }
        public string Summary { get; set; }
        public string Version { get; set; }
        public string Category { get; set; }
        public string Author { get; set; }
        public string Username { get; set; }
        public int Is_original { get; set; }
        public string Update_time { get; set; }
        public string Star { get; set; }
        public int Zan { get; set; }
        public int Total_using { get; set; }
        public int Comment_num { get; set; }
    }
}
