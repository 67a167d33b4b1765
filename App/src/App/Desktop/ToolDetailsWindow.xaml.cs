/*
 * Shows one tool's details and keeps its local files in step with the server's file list. The
 * caller passes in the tool and the ini path with SetTool and SetIniPath, and then RefreshDetails
 * fills in the header, rating stars and ownership labels. InitFileData reads the base folder from
 * the ini file and fetches the file list. It then hashes each local file under base\toolID and
 * gives each entry a Value status, collecting the entries with Value <= 0 into _downLoadList.
 * StartDownload runs DownloadAllFiles on a background task, which fetches those entries and writes
 * progress into _result.list through the dispatcher, while the sort buttons rebind reordered
 * copies of that list.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using BrineNix.ToolBox.Common;
using BrineNix.ToolBox.Model.Data;
using BrineNix.ToolBox.Model.Entity;
using BrineNix.ToolBox.Model.Repository;

namespace App.Desktop
{
    /// <summary>
    /// ToolDetailsWindow.xaml 的交互逻辑
    /// </summary>
    public sealed partial class ToolDetailWindow : BlankWindow
    {
        /// <summary>
        /// File the user is acting on; InitFileData compares its file_id to tell a file it cannot
        /// hash (status -3) from a missing one (status -1).
        /// </summary>
        public FileDetails SelectedFile = null;
        /// <summary>
        /// Server file list for the current tool; InitFileData replaces it, the download loop
        /// writes progress into its entries, and every sort reads from it.
        /// </summary>
        private FileResult _result = new FileResult();
        /// <summary>
        /// Root folder read from the ini file; files for a tool sit under this path plus "\" plus
        /// the tool ID.
        /// </summary>
        private string _baseSavePath = string.Empty;
        /// <summary>
        /// Next sort direction for each column; true means the next click sorts ascending, and each
        /// click flips it.
        /// </summary>
        private bool _isNameAsc = true;
        private bool _isSizeAsc = true;
        private bool _isStatusAsc = true;
        /// <summary>
        /// Entries still to fetch, rebuilt by InitFileData as the files whose Value is 0 or below.
        /// </summary>
        private List<FileDetails> _downLoadList = new List<FileDetails>();
        private ToolDetails _modelTool;
        private string _iniPath;

        public ToolDetailWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// GetTool is dereferenced without a null check by the click handlers, InitFileData and
        /// RefreshDetails, so SetTool must run before any of them.
        /// </summary>
        public ToolDetails GetTool()
        {
            return _modelTool;
        }

        public void SetTool(ToolDetails tool)
        {
            _modelTool = tool;
        }

        public string GetIniPath()
        {
            return _iniPath;
        }

        public void SetIniPath(string path)
        {
            _iniPath = path;
        }

        #region 窗口外围事件
        private void MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void CloseBtn_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The file check must finish first because StartDownload reads the _downLoadList and
        /// _baseSavePath that InitFileData fills.
        /// </summary>
        private async void DownloadButton_OnClick(object sender, RoutedEventArgs e)
        {
            await InitFileData();
            StartDownload();
        }

        private void ToolDetailsIco_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            object name = btn.DataContext;

            // The link is kept encrypted in app settings and is decrypted on every click.
            string saveUrl =
                EncryptHelper.Decrypt(ConfigurationManager.AppSettings["DetailsLink"]);

            // Replace with null deletes every "Tool/index" from the link, and the tool ID plus the
            // query string is appended, so a link ending in ".../Tool/index" becomes
            // ".../<ID>?from=xiazaiqi".
            string url = saveUrl.Replace("Tool/index", null) +
                               GetTool().ID.ToString() + "?from=xiazaiqi";

            // The page is opened in Internet Explorer explicitly, not in the default browser.
            Process.Start("IExplore.exe", url);
        }

        private void AuthorDetailsName_Click(object sender, RoutedEventArgs e)
        {
            string saveUrl =
                EncryptHelper.Decrypt(ConfigurationManager.AppSettings["DetailsLink"]);

            // The URL path segment is taken from the category button's lower-cased caption, with
            // "following" mapped to "follow".
            string strIsFollow = CategoryButton.Content.ToString().ToLower();
            if (strIsFollow == "following")
            {
                strIsFollow = "follow";
            }
            string url = saveUrl.Replace("Tool/index", null) +
                         strIsFollow + "?from=xiazaiqi&id=" + GetTool().ID;
            Process.Start("IExplore.exe", url);

            // Marks the routed Click event as handled so it stops bubbling to parent elements.
            e.Handled = true;
        }
        #endregion
        #region 文件操作事件
        private void ReportButton_Click(object sender, RoutedEventArgs e)
        {
            FileReportWindow report = new FileReportWindow();
            report.SetFile((FileDetails)((Button)sender).DataContext);
            report.Owner = this;
            report.ShowDialog();
        }

        private async void ShareButton_Click(object sender, RoutedEventArgs e)
        {
            FileDetails file = (FileDetails)((Button)sender).DataContext;
            // The share call returns a status flag; on failure its info text is shown as a warning
            // and no dialog opens.
            FileOperationResult share = await FileRepository.FileShare(AppState.CurrentUser().Token, file.file_id);
            if (!share.status)
            {
                DispatchHelper.ShowMessage(MessageKind.Warning, share.info, null);
                return;
            }
            ClipboardWindow clipboard = new ClipboardWindow();
            clipboard.SetSavedText(share.url_short);
            clipboard.Owner = this;
            clipboard.ShowDialog();
        }
        #endregion
        #region 文件排序事件
        private async void Btn_Download_Click(object sender, RoutedEventArgs e)
        {
            await InitFileData();
        }

        /// <summary>
        /// Restores the details panels and hides the install button before checking the files
        /// again.
        /// </summary>
        private async void Btn_Install_Click(object sender, RoutedEventArgs e)
        {
            DownloadProcessBarBegin();
            await InitFileData();
        }

        /// <summary>
        /// Each click sorts a new list copied from _result.list, so _result.list keeps its own
        /// order; with names "b","a" the first click shows a,b and the next b,a.
        /// </summary>
        private void SortByName_OnClick(object sender, RoutedEventArgs e)
        {
            List<FileDetails> list = new List<FileDetails>();
            if (_isNameAsc)
            {
                var tempList = _result.list;
                list = tempList.OrderBy(c => c.name).ToList();
                _isNameAsc = false;
            }
            else
            {
                var tempList = _result.list;
                list = tempList.OrderByDescending(c => c.name).ToList();
                _isNameAsc = true;
            }
            // Clearing ItemsSource before assigning makes the ListBox rebind even if the same list
            // object were given.
            FileListBox.ItemsSource = null;
            FileListBox.ItemsSource = list;
            FileListBox.UpdateLayout();
        }

        private void SortBySize_OnClick(object sender, RoutedEventArgs e)
        {
            List<FileDetails> list = new List<FileDetails>();
            if (_isSizeAsc)
            {
                var tempList = _result.list;
                list = tempList.OrderBy(c => c.size).ToList();

                _isSizeAsc = false;
            }
            else
            {
                var tempList = _result.list;
                list = tempList.OrderByDescending(c => c.size).ToList();

                _isSizeAsc = true;
            }

            FileListBox.ItemsSource = null;
            FileListBox.ItemsSource = list;
            FileListBox.UpdateLayout();
        }

        /// <summary>
        /// Sorts on Value, the progress/status number, so ascending puts error codes (-3, -2, -1)
        /// before partial progress and finished files (100).
        /// </summary>
        private void SortByStatus_OnClick(object sender, RoutedEventArgs e)
        {
            List<FileDetails> list = new List<FileDetails>();
            if (_isStatusAsc)
            {
                var tempList = _result.list;
                list = tempList.OrderBy(c => c.Value).ToList();

                _isStatusAsc = false;
            }
            else
            {
                var tempList = _result.list;
                list = tempList.OrderByDescending(c => c.Value).ToList();

                _isStatusAsc = true;
            }

            FileListBox.ItemsSource = null;
            FileListBox.ItemsSource = list;
            FileListBox.UpdateLayout();
        }
        #endregion

        /// <summary>
        /// Runs on the UI thread through Dispatcher.Invoke so it can be called from the background
        /// download task; it shows the detail, stats and file panels and hides the loading panel
        /// and install button.
        /// </summary>
        private void DownloadProcessBarBegin()
        {
            Dispatcher.Invoke(new Action(() =>
            {
                DetailsPanel.Visibility = Visibility.Visible;
                StatsPanel.Visibility = Visibility.Visible;
                FilesPanel.Visibility = Visibility.Visible;

                LoadingPanel.Visibility = Visibility.Collapsed;
                InstallButton.Visibility = Visibility.Collapsed;
            }));
        }

        /// <summary>
        /// Reverse of DownloadProcessBarBegin: hides the detail panels, shows the loading panel and
        /// rebinds the list so progress bars bound to each entry's Value are shown.
        /// </summary>
        private void DownloadProcessBarComplate()
        {
            Dispatcher.Invoke(new Action(() =>
            {
                DetailsPanel.Visibility = Visibility.Collapsed;
                StatsPanel.Visibility = Visibility.Collapsed;
                FilesPanel.Visibility = Visibility.Collapsed;

                //重新刷新listbox的控件
                LoadingPanel.Visibility = Visibility.Visible;
                FileListBox.ItemsSource = null;
                FileListBox.ItemsSource = _result.list;
                FileListBox.UpdateLayout();
            }));
        }

        private async Task InitFileData()
        {
            try
            {
                //首先给本地路径赋值
                _baseSavePath = IniFileHelper.ReadFileKeyContent(AppConfig.ToolFileSectionPath, "Path", GetIniPath());
                //属性拼接
                string savePath = _baseSavePath + @"\" + GetTool().ID;

                // Replaces _result entirely, so any progress set on earlier entries is dropped.
                _result = await FileRepository.GetFileList(AppState.CurrentUser().Token, ApiCommon.ToolFileType, GetTool().ID.ToString());

                //初始化的时候进行文件比较
                if (_result.list.Count > 0)
                {
                    for (int i = 0; i < _result.list.Count; i++)
                    {
                        // A file missing on disk keeps whatever Value the server returned and only
                        // gets the progress bar and an error text.
                        if (!File.Exists(savePath + @"\" + _result.list[i].name))
                        {
                            _result.list[i].IsShowProgressbar = true;
                            _result.list[i].ErrorStr = "文件丢失";
                            continue;
                        }
                        // An empty hash is read as the file being unreadable; the branch below
                        // uses SelectedFile to choose between "in use" (-3) and "missing" (-1).
                        var md5 =
                            EncryptHelper.HashFile(savePath + @"\" + _result.list[i].name).ToLower();
                        
                        if (string.IsNullOrWhiteSpace(md5))
                        {
                            if (SelectedFile != null &&
                                SelectedFile.file_id == _result.list[i].file_id)
                            {
                                _result.list[i].Value = -3;
                                _result.list[i].IsShowProgressbar = false;
                                _result.list[i].ErrorStr = "文件被占用";
                            }
                            else
                            {
                                _result.list[i].Value = -1;
                                _result.list[i].IsShowProgressbar = false;
                                _result.list[i].ErrorStr = "文件丢失";
                            }
                            continue;
                        }

                        // Hashes are compared lower-cased on both sides, so case differences in
                        // hex digits do not count as a mismatch.
                        if (!string.IsNullOrWhiteSpace(md5) && md5.ToString() != _result.list[i].fileMD5.ToLower().ToString())
                        {
                            _result.list[i].Value = -2;
                            _downLoadList.Add(_result.list[i]);
                            _result.list[i].ErrorStr = "MD5校验失败";
                        }
                        else
                        {
                            _result.list[i].IsShowProgressbar = false;
                            _result.list[i].Value = 100;
                            _result.list[i].ErrorStr = "文件完好";
                        }
                    }

                    // Ordering by Value puts failed or unchecked files at the top of the list.
                    _result.list = _result.list.OrderBy(c => c.Value).ToList();
                    RetryButton.Visibility = Visibility.Visible;

                    // Everything that is not finished (Value 0 or below) is queued, so the retry
                    // button shows when the queue is non-empty and the update button shows
                    // otherwise.
                    _downLoadList = _result.list.Where(c => c.Value <= 0).ToList();

                    if (_downLoadList.Count > 0)
                    {
                        UpdateButton.Visibility = Visibility.Collapsed;
                        RetryButton.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        UpdateButton.Visibility = Visibility.Visible;
                        RetryButton.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    RetryButton.Visibility = Visibility.Collapsed;
                    UpdateButton.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                // On any failure the error is logged and the queue is emptied, so a following
                // StartDownload takes the nothing-to-download branch.
                ErrorLogger.GetInstance().LogException(ex);
                _downLoadList.Clear();
            }
        }

        /// <summary>
        /// 开始下载文件
        /// </summary>
        private void StartDownload()
        {
            try
            {
                // The Func<Task> overload starts DownloadAllFiles on a thread-pool thread; the try
                // here covers only starting that task.
                Task.Factory.StartNew(new Func<Task>(DownloadAllFiles));
            }
            catch (Exception ex)
            {
                ErrorLogger.GetInstance().LogException(ex);
            }
        }

        /// <summary>
        /// 文件下载
        /// </summary>
        /// <returns></returns>
        private async Task DownloadAllFiles()
        {
            // Runs off the UI thread, so each control or bound-model change below goes through
            // Dispatcher.Invoke.
            string savePath = _baseSavePath + @"\" + GetTool().ID;

            if (_downLoadList.Count > 0)
            {
                DownloadProcessBarComplate();

                for (int i = 0; i < _downLoadList.Count; i++)
                {
                    // Finds the matching entry in _result.list by name so that progress updates
                    // reach the item the ListBox is bound to.
                    int index = _result.list.FindIndex(c => c.name == _downLoadList[i].name);
                    string md5 = string.Empty;
                    string filePath = savePath + @"\" + _downLoadList[i].name;

                    if (File.Exists(filePath))
                    {
                        md5 = EncryptHelper.HashFile(savePath + @"\" + _downLoadList[i].name).ToLower();
                        // An existing file that cannot be hashed is skipped and left untouched
                        // rather than deleted.
                        if (string.IsNullOrWhiteSpace(md5))
                        {
                            continue;
                        }
                    }

                    //文件完好则不再下载
                    if (File.Exists(filePath) && md5 == _downLoadList[i].fileMD5.ToLower())
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            _result.list[index].Value = 100;
                        }));
                        continue;
                    }

                    try
                    {
                        //判断该路径下是否存在该文件 如果存在则直接删除
                        if (File.Exists(filePath))
                        {
                            // Any stale or corrupt copy is deleted before downloading, so the new
                            // file is written to a free path.
                            File.Delete(filePath);
                        }
                        // The callback receives progress values and pushes them into the bound
                        // entry's Value on the UI thread; a failed download is logged and the loop
                        // moves on to the next file.
                        await FileRepository.FileDownload(
                            AppState.CurrentUser().Token,
                            savePath, _downLoadList[i].file_id, _downLoadList[i].name, _downLoadList[i].fileMD5, false, v =>
                            {
                                Dispatcher.Invoke(new Action(() =>
                                {
                                    //进度条绑定model属性的赋值方法
                                    _result.list[index].Value = v;
                                }));
                            });
                    }
                    catch (Exception ex)
                    {
                        ErrorLogger.GetInstance().LogException(ex);
                    }
                }

                // After the loop the detail view is restored and the update button replaces retry,
                // and the success message is shown even if some downloads were logged as failures.
                DownloadProcessBarBegin();
                Dispatcher.Invoke(new Action(() =>
                {
                    UpdateButton.Visibility = Visibility.Visible;
                    RetryButton.Visibility = Visibility.Collapsed;
                }));
                DispatchHelper.ShowMessage(MessageKind.Success, "下载完成", null);
            }
            else
            {
                // With nothing queued the list is rebound and shown with the install button.
                Dispatcher.Invoke(new Action(() =>
                {
                    UpdateButton.Visibility = Visibility.Visible;
                    RetryButton.Visibility = Visibility.Collapsed;
                    LoadingPanel.Visibility = Visibility.Visible;
                    FileListBox.ItemsSource = null;
                    FileListBox.ItemsSource = _result.list;
                    FileListBox.UpdateLayout();
                    InstallButton.Visibility = Visibility.Visible;
                }));
            }
        }

        /// <summary>
        /// 初始化图片模型
        /// </summary>
        /// <param name="left"></param>
        private void InitStarImageUrl(int left)
        {
            BitmapImage imgLeft = new BitmapImage(new Uri("pack://application:,,,/Resources/StarStatusOne.png", UriKind.Absolute));
            BitmapImage imgRight = new BitmapImage(new Uri("pack://application:,,,/Resources/StarStatus.png", UriKind.Absolute));
            switch (left)
            {
                case 0:
                    Image1.Source = imgRight;
                    Image2.Source = imgRight;
                    Image3.Source = imgRight;
                    Image4.Source = imgRight;
                    Image5.Source = imgRight;
                    break;
                case 1:
                    Image1.Source = imgLeft;
                    Image2.Source = imgRight;
                    Image3.Source = imgRight;
                    Image4.Source = imgRight;
                    Image5.Source = imgRight;
                    break;
                case 2:
                    Image1.Source = imgLeft;
                    Image2.Source = imgLeft;
                    Image3.Source = imgRight;
                    Image4.Source = imgRight;
                    Image5.Source = imgRight;
                    break;
                case 3:
                    Image1.Source = imgLeft;
                    Image2.Source = imgLeft;
                    Image3.Source = imgLeft;
                    Image4.Source = imgRight;
                    Image5.Source = imgRight;
                    break;
                case 4:
                    Image1.Source = imgLeft;
                    Image2.Source = imgLeft;
                    Image3.Source = imgLeft;
                    Image4.Source = imgLeft;
                    Image5.Source = imgRight;
                    break;
                case 5:
                    Image1.Source = imgLeft;
                    Image2.Source = imgLeft;
                    Image3.Source = imgLeft;
                    Image4.Source = imgLeft;
                    Image5.Source = imgLeft;
                    break;
            }
        }

        /// <summary>
        /// 刷新控件样式
        /// </summary>
        /// <returns></returns>
        public void RefreshDetails()
        {
            ToolIcon.Source = GetTool().Ico;
            AuthorText.Text = GetTool().Author;
            ToolNameText.Text = GetTool().Name;
            CategoryButton.Content = GetTool().Category;

            string owner = string.Empty;
            // Is_original 1 hides all ownership labels; 2 and 3 show the owner name, and only 2
            // can show ShareLabel and only 3 can show TransformLabel, each just when the theme
            // equals PlugInEnvironment.MayaId; any other value leaves visibility unchanged and the
            // owner text empty.
            switch (GetTool().Is_original)
            {
                case 1:
                    owner = string.Empty;
                    OriginalLabel.Visibility = Visibility.Collapsed;
                    OwnerLabel.Visibility = Visibility.Collapsed;
                    OwnerText.Visibility = Visibility.Collapsed;
                    ShareLabel.Visibility = Visibility.Collapsed;
                    TransformLabel.Visibility = Visibility.Collapsed;
                    break;
                case 2:
                    owner = GetTool().Username;
                    OriginalLabel.Visibility = Visibility.Visible;
                    OwnerLabel.Visibility = Visibility.Visible;
                    OwnerText.Visibility = Visibility.Visible;
                    if (ThemeManager.GetTheme() == PlugInEnvironment.MayaId)
                    {
                        ShareLabel.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        ShareLabel.Visibility = Visibility.Collapsed;
                    }
                    TransformLabel.Visibility = Visibility.Collapsed;
                    break;
                case 3:
                    owner = GetTool().Username;
                    OriginalLabel.Visibility = Visibility.Visible;
                    OwnerLabel.Visibility = Visibility.Visible;
                    OwnerText.Visibility = Visibility.Visible;
                    ShareLabel.Visibility = Visibility.Collapsed;
                    if (ThemeManager.GetTheme() == PlugInEnvironment.MayaId)
                    {
                        TransformLabel.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        TransformLabel.Visibility = Visibility.Collapsed;
                    }
                    break;
            }

            AuthorText.Text = GetTool().Author;
            OwnerText.Text = owner;

            // An empty rating is shown as "0" and gives zero filled stars.
            string score = GetTool().Star;
            if (string.IsNullOrEmpty(score))
            {
                score = "0";
            }
            StarRatingText.Text = "(" + score + "分)";
            // Only the first character becomes the star count, so "4.5" gives 4 stars; a first
            // character that is not a digit makes int.Parse throw a FormatException.
            string strlevel = score.Substring(0, 1);
            int tempScore =
                int.Parse(strlevel);
            InitStarImageUrl(tempScore);
            UsingCountText.Text = GetTool().Total_using.ToString();
            ZanText.Text = GetTool().Zan.ToString();
            UpdateTimeText.Text = GetTool().Update_time.ToString("yyyy-MM-dd");
            SummaryText.Text = GetTool().Summary;
            CommentCountText.Text = GetTool().Comment_num.ToString();
        }
    }
}
