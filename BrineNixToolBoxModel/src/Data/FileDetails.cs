/*
 * Describes one file entry and implements INotifyPropertyChanged for the state a bound view can
 * change: IsSelected, IsShowProgressbar, Value, Is_public and ErrorStr. Each of those five setters
 * first stores its field and then calls OnPropertyChanged with the property's own name, so
 * listeners read the new value. The other properties (file_id, name, fileMD5, size, ext,
 * update_time, username) are plain fields without notification, so a view bound to them is not
 * refreshed when they change after binding.
 */
using System;
using System.Web;
using System.Security.Cryptography;
using System.ComponentModel;

namespace BrineNix.ToolBox.Model.Data
{
    public class FileDetails : INotifyPropertyChanged
    {
        public FileDetails()
        {
        }

        public string file_id { get { return _file_id; } set { _file_id = value; } }

        private string _file_id;

        private bool _IsSelected = false;
        private bool _IsShowProgressbar = false;
        private Double _Value = 0;
        private bool _Is_public = false;
        /// <summary>
        /// ErrorStr starts as an empty string, while name, size and the other reference-type fields
        /// start as null.
        /// </summary>
        private string _ErrorStr = string.Empty;
        private string _name;
        private string _fileMD5;
        private string _size;
        private string _ext;
        private DateTime _update_time;
        private string _username;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsSelected { get { return _IsSelected; }
            set { _IsSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }


        public bool IsShowProgressbar
        {
            get { return _IsShowProgressbar; }
            set
            {
                _IsShowProgressbar = value;
                OnPropertyChanged("IsShowProgressbar");
            }
        }
        

        public Double Value { get { return _Value; } set {
                _Value = value;
                OnPropertyChanged("Value");
            } }

        //是否公开
        public bool Is_public
        { get { return _Is_public; }
            set { _Is_public = value;
                OnPropertyChanged("Is_public");
            } }

        /// <summary>
        /// Does nothing when no handler is subscribed; otherwise it passes this object as sender
        /// with the given name, which must match the property's name for bindings to refresh.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {

            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

        }
        

       


        public string ErrorStr { get { return _ErrorStr; } set { _ErrorStr = value;
                OnPropertyChanged("ErrorStr");
            } }

        public string name { get { return _name; } set { _name = value; } }

        public string fileMD5
        {
            get { return _fileMD5; }
            set { _fileMD5 = value; }
        }

        public string size { get { return _size; } set { _size = value; } }

        public string ext { get { return _ext; } set { _ext = value; } }

        public DateTime update_time { get { return _update_time; } set { _update_time = value; } }
      
        public string username { get { return _username; } set { _username = value; } }
    }
}
