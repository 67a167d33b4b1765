/*
 * Holds one tool's server-side description together with local download, attachment, update,
 * progress and status-text state, and implements INotifyPropertyChanged so bound views refresh
 * when that local state changes. The descriptive properties are plain auto-properties that raise
 * no notification. Only the five state properties send their setters through OnPropertyChanged,
 * passing the name string that ResourceStringDecoder.GetString returns for a fixed key.
 */
using System.ComponentModel;

namespace BrineNix.ToolBox.Model.Entity
{
    /// <summary>
    /// 工具实体类继承自INotifyPropertyChanged接口,实现自动更新属性
    /// </summary>
    public class Tool : INotifyPropertyChanged
    {
        /// <summary>
        /// All three flags start false, so a new Tool reads as not downloaded, without attachment
        /// and not updating until a setter is called.
        /// </summary>
        private bool _isDownload = false, _hasAttach = false, _isUpdate = false;
        /// <summary>
        /// 本地记录ID
        /// </summary>
        public int UsingId { get; set; }
        /// <summary>
        /// 工具ID
        /// </summary>
        public int TID { get; set; }
        /// <summary>
        /// 工具分类ID
        /// </summary>
        public int CId { get; set; }
        /// <summary>
        /// 工具名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 工具图标
        /// </summary>
        public string Ico { get; set; }
        /// <summary>
        /// 工具描述
        /// </summary>
        public string Summary { get; set; }
        /// <summary>
        /// 工具版本
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// 工具分类
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// 是否下载完成
        /// </summary>
        public bool IsDownload
        {
            get
            {
                return _isDownload;
            }
            set
            {
                // The setter stores the value and notifies without comparing it to the old one, so
                // assigning the same value still raises PropertyChanged.
                _isDownload = value;
                this.OnPropertyChanged(ResourceStringDecoder.GetString(-2053232196));
            }
        }
        /// <summary>
        /// 是否有附件
        /// </summary>
        public bool Has_attach
        {
            get
            {
                return _hasAttach;
            }
            set
            {
                _hasAttach = value;
                this.OnPropertyChanged(ResourceStringDecoder.GetString(-2053232307));
            }
        }
        /// <summary>
        /// 是否正在更新工具
        /// </summary>
        public bool IsUpdate
        {
            get
            {
                return _isUpdate;
            }
            set
            {
                _isUpdate = value;
                this.OnPropertyChanged(ResourceStringDecoder.GetString(-2053232294));
            }
        }
        /// <summary>
        /// Progress starts at 0, and the setter accepts any double because no range is enforced
        /// here.
        /// </summary>
        private double _value = 0;
        /// <summary>
        /// 下载进度
        /// </summary>
        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                this.OnPropertyChanged(ResourceStringDecoder.GetString(-2053232247));
            }
        }
        /// <summary>
        /// 状态栏信息
        /// </summary>
        public string TipMessage
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
                this.OnPropertyChanged(ResourceStringDecoder.GetString(-2053232275));
            }
        }

        /// <summary>
        /// Initialized to an empty string rather than null, so TipMessage reads empty before any
        /// assignment; its position after the property does not matter because field initializers
        /// run when the object is constructed.
        /// </summary>
        private string _message = string.Empty;

        /// <summary>
        /// 属性更新事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 属性更新方法
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        public void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so this check turns notification into a no-op
            // instead of throwing NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
