/*
 * Holds a boolean status and an info string as plain settable properties; both start at their
 * defaults, false and null.
 */
using System.Web;
using System.Security.Cryptography;

namespace BrineNix.ToolBox.Model.Data
{
    public class ClientTokenResult
    {
        public ClientTokenResult()
        {
        }

        public bool status{get{return _status;}set{_status=value;}}
        private bool _status;

        public string info{get{return _info;}set{_info=value;}}
        private string _info;

    }
}
