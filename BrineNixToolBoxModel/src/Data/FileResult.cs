/*
 * Wraps a status flag, an info string and a list of FileDetails; the constructor does not create
 * the list, so it is null until assigned.
 */
using System.Collections.Generic;
using System.Web;
using System.Security.Cryptography;

namespace BrineNix.ToolBox.Model.Data
{
    public class FileResult
    {
        public FileResult()
        {

        }

        public bool status { get { return _status; } set { _status = value; } }
        private bool _status;

        public List<FileDetails> list { get { return _list; } set { _list = value; } }
        private List<FileDetails> _list;

        public string info { get { return _info; } set { _info = value; } }
        private string _info;
    }
}
