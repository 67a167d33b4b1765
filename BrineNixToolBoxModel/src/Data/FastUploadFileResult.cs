/*
 * Holds the outcome of one upload as plain settable properties: a status flag, an upload_code, an
 * info string and descriptive strings original, size, title, type and url.
 */
using System.Web;
using System.Security.Cryptography;

namespace BrineNix.ToolBox.Model.Data
{
    public class FastUploadFileResult
    {
        public FastUploadFileResult()
        {
        }

        public bool status{get{return _status;}set{_status=value;}}
        private bool _status;

        public string upload_code{get {return _upload_code; }set{_upload_code = value; }}
        private string _upload_code;

        public string info { get { return _info; } set { _info = value; } }
        private string _info;


        public string original { get { return _original; } set { _original = value; } }
        private string _original;

        /// <summary>
        /// size is kept as a string rather than a number, so any parsing or arithmetic on it is
        /// left to the caller.
        /// </summary>
        public string size { get { return _size; } set { _size = value; } }
        private string _size;

        public string title { get { return _title; } set { _title = value; } }
        private string _title;

        public string type { get { return _type; } set { _type = value; } }
        private string _type;

        public string url { get { return _url; } set { _url = value; } }
        private string _url;

    }
}
