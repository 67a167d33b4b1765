/*
 * Holds a status flag, an info string and two URL strings, url_short and url_long, as plain
 * settable properties; they start as false and null until a caller assigns them.
 */
using System.Web;
using System.Security.Cryptography;

namespace BrineNix.ToolBox.Model.Data
{
    public class FileOperationResult
    {
        public FileOperationResult()
        {
        }

        public bool status { get { return _status; } set { _status = value; } }
        private bool _status;

        public string info { get { return _info; } set { _info = value; } }
        private string _info;

        public string url_short { get { return _url_short; } set { _url_short = value; } }
        private string _url_short;

        public string url_long { get { return _url_long; } set { _url_long = value; } }
        private string _url_long;
    }
}
