/*
 * Groups three Tool lists, a Notice list, an integer Is_developer, a status flag and an info
 * string into one object through plain getters and setters.
 */
using System.Collections.Generic;
using System.Web;
using System.Security.Cryptography;
using BrineNix.ToolBox.Model.Entity;


namespace BrineNix.ToolBox.Model.Data
{
    public class DataResult
    {
        public DataResult()
        {
        }

        /// <summary>
        /// None of the lists is created here, so Tools, Developer, Log and Notice stay null until
        /// assigned, and readers must check them before iterating.
        /// </summary>
        public List<Tool> Tools{get{return _Tools;}set{_Tools=value;}}
        private List<Tool> _Tools;

        public List<Tool> Developer{get{return _Developer;}set{_Developer=value;}}
        private List<Tool> _Developer;

        public List<Tool> Log{get{return _Log;}set{_Log=value;}}
        private List<Tool> _Log;

        public List<Notice> Notice{get{return _Notice;}set{_Notice=value;}}
        private List<Notice> _Notice;

        public int Is_developer{get{return _Is_developer;}set{_Is_developer=value;}}
        private int _Is_developer;

        public bool status{get{return _status;}set{_status=value;}}

        private bool _status;

        public string info{get{return _info;}set{_info=value;}}
        private string _info;
    }
}
