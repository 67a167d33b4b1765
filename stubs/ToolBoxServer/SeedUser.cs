using System.Collections.Generic;

namespace ToolBoxServer
{
    /// <summary>
    /// A user of the stand-in server, as the seed file gives it: sign-in name, password, flags and
    /// the ids of the user's tools.
    /// </summary>
    public class SeedUser
    {
        public string ID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string UserNick { get; set; }
        public string HeaderUrl { get; set; }
        public int Is_developer { get; set; }
        public bool status { get; set; }
        public List<int> Tools { get; set; }
        public List<int> Developer { get; set; }
        public List<int> Log { get; set; }
    }
}
