/*
 * Lets the user pick a folder, saves it to an INI file and reports the outcome to handlers in the
 * static Completed list. Subscribers register through AddCompleted and RemoveCompleted. Confirm
 * writes the path, then raises Completed with the folder and a true flag. Close raises Completed
 * with false. Both then close the window. ResetPath reloads the stored path and writes a default
 * under the data directory when none is stored.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;
using BrineNix.ToolBox.Common;
namespace App.Desktop
{
	/// <summary>
	/// SettingsWindow.xaml 的交互逻辑
	/// </summary>
	public sealed partial class SettingsWindow : Window
	{		
	    #region Completed
		/// <summary>
		/// Static, so handlers registered here receive results from every SettingsWindow instance
		/// until they are removed.
		/// </summary>
		private static EventHandler<FolderSelectedEventArgs> Completed;
		/// <summary>
		/// Lock-free add: CompareExchange stores the combined list only if Completed is unchanged
		/// since it was read, and otherwise retries, so concurrent adds are not lost.
		/// </summary>
		public static void AddCompleted(EventHandler<FolderSelectedEventArgs> handler)
		{
			EventHandler<FolderSelectedEventArgs> temp = Completed;
			EventHandler<FolderSelectedEventArgs> assumed;
			do {
				assumed = temp;
				EventHandler<FolderSelectedEventArgs> updated=(EventHandler<FolderSelectedEventArgs>)Delegate.Combine(assumed,handler);
				temp = System.Threading.Interlocked.CompareExchange<EventHandler<FolderSelectedEventArgs>>(ref Completed,updated,assumed);
			} while (temp != assumed);
		}
		/// <summary>
		/// Works like AddCompleted but uses Delegate.Remove; removing a handler that was never
		/// added leaves the list unchanged, and the loop ends after one pass.
		/// </summary>
		public static void RemoveCompleted(EventHandler<FolderSelectedEventArgs> handler)
		{
			EventHandler<FolderSelectedEventArgs> temp = Completed;
			EventHandler<FolderSelectedEventArgs> assumed;
			do {
				assumed = temp;
				EventHandler<FolderSelectedEventArgs> updated=(EventHandler<FolderSelectedEventArgs>)Delegate.Remove(assumed,handler);
				temp = System.Threading.Interlocked.CompareExchange<EventHandler<FolderSelectedEventArgs>>(ref Completed,updated,assumed);
			} while (temp != assumed);
	    }
		  #endregion
		
		public SettingsWindow()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Built when the instance is created, from the process working directory at that moment
		/// plus a suffix from StringLookup.
		/// </summary>
		private String strIniPath=Environment.CurrentDirectory+StringLookup.Get(1092371493);
		private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.DragMove();
		}
		/// <summary>
		/// 取消保存配置参数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void closeButton_Click(object sender, RoutedEventArgs e)
		{
			FolderSelectedEventArgs args = new FolderSelectedEventArgs();
			args.SetConfirmed(false);
			Completed.Invoke(this, args);
            this.Close();
		}
		
		private void BrowsePath_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog fb = new System.Windows.Forms.FolderBrowserDialog();
			if (fb.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				pathTextBox.Text = fb.SelectedPath;
			}
		}
		
		private void confirmButton_Click(object sender, RoutedEventArgs e)
		{
			var strSourcePath=pathTextBox.Text;
			// An empty box returns without saving, raising Completed or closing, so the window
			// stays open.
			if(strSourcePath==string.Empty) return;
			// The path is written before Completed is raised, so a handler that reads the INI file
			// already finds the new value.
			IniFileHelper.WriteFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092378334), strSourcePath, strIniPath);
			FolderSelectedEventArgs args = new FolderSelectedEventArgs();
			args.SetConfirmed(true);
			args.SetFolder(strSourcePath);
			Completed.Invoke(this, args);
			Close();
		}
		
		private void ResetPath_Click(object sender, RoutedEventArgs e)
		{
			// The result is used only when the INI file holds no stored path.
			var currentDirectory=AppState.EnsureDataDirectory();
			// 检查配置文件是否存在目录
		    String  temp = IniFileHelper.ReadFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092378334), strIniPath);
		    if (string.IsNullOrEmpty(temp))
		    {
		        temp=currentDirectory+StringLookup.Get(1092378356);
		        IniFileHelper.WriteFileKeyContent(StringLookup.Get(1092372260), StringLookup.Get(1092378334), temp, strIniPath);
		    }
		    // 初始化
		    pathTextBox.Text = temp;
		}
	}
}
