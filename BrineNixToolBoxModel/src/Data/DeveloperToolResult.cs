/*
 * Carries a status flag, a list of Tool and an info string through plain properties; the list is
 * never created here, so it stays null until a caller assigns one.
 */
using System.Collections.Generic;
using System.Web;
using System.Security.Cryptography;
using BrineNix.ToolBox.Model.Entity;

namespace BrineNix.ToolBox.Model.Data
{
    public class DeveloperToolResult
    {
        public DeveloperToolResult()
        {
        }

        public bool status{get{return _status;}set{_status=value;}}
        private bool _status;

        public List<Tool> list{get{return _list;}set{_list=value;}}
        private List<Tool> _list;

        public string info{get{return _info;}set{_info=value;}}
        private string _info;

    }

}
