/*
 * Signs the user in, then swaps the sign-in panel for the list of that user's tools, and opens
 * every other window owned by this one. A successful sign-in is stored in AppState before its
 * token is used to fetch the tools. A double-click on a tool fetches its details and hands them,
 * with the data directory as the INI path, to a detail window. The Settings dialog reports back
 * through OnFolderSelected.
 */
using System.Windows;
using System.Windows.Input;
using BrineNix.ToolBox.Common;
using BrineNix.ToolBox.Desktop.Attached;
using BrineNix.ToolBox.Model.Data;
using BrineNix.ToolBox.Model.Entity;
using BrineNix.ToolBox.Model.Repository;

namespace App.Desktop
{
	/// <summary>
	/// 主窗口: sign-in, then the user's tools; every other window opens from here.
	/// </summary>
	public sealed partial class MainWindow : Window
	{
		public MainWindow()
		{
			InitializeComponent();
			// SettingsWindow invokes its event without a null check, so the handler is added
			// before it can open.
			SettingsWindow.AddCompleted(OnFolderSelected);
		}

		private async void SignInButton_Click(object sender, RoutedEventArgs e)
		{
			LoginResult login = await UserRepository.GetUserId(UserNameTextBox.Text, PasswordBoxMonitor.GetPassword(PasswordInput), "client");
			// A failed sign-in shows the server's message as a warning and leaves the sign-in
			// panel in place.
			if (!login.Success)
			{
				DispatchHelper.ShowMessage(MessageKind.Warning, login.Message, null);
				return;
			}
			// The user is stored before the tools are fetched, and the panels switch only after
			// both awaits complete, so an exception from GetAllTool leaves the sign-in panel
			// showing.
			AppState.CurrentUser(login.Data);
			ToolKits kits = await ToolRepository.GetAllTool(login.Data.Token);
			UserNickText.Text = login.Data.UserNick;
			ToolListBox.ItemsSource = kits.Tools;
			SignInPanel.Visibility = Visibility.Collapsed;
			ToolsPanel.Visibility = Visibility.Visible;
		}

		private async void ToolListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// A double-click with no Tool selected, such as on empty space in the list, does
			// nothing.
			Tool tool = ToolListBox.SelectedItem as Tool;
			if (tool == null)
			{
				return;
			}
			ToolDetails details = await ToolRepository.GetToolDetails(tool.TID.ToString());
			ToolDetailWindow window = new ToolDetailWindow();
			window.Owner = this;
			// The details and INI path are set before RefreshDetails, so the window has both when
			// it refreshes.
			window.SetTool(details);
			window.SetIniPath(AppState.dataDirectory);
			window.RefreshDetails();
			window.Show();
		}

		private void SettingsButton_Click(object sender, RoutedEventArgs e)
		{
			SettingsWindow window = new SettingsWindow();
			window.Owner = this;
			// ShowDialog blocks until Settings closes; its outcome arrives through
			// OnFolderSelected, which the constructor registered.
			window.ShowDialog();
		}

		/// <summary>
		/// The folder picked in Settings becomes the one ToolDetailWindow downloads into.
		/// </summary>
		private void OnFolderSelected(object sender, FolderSelectedEventArgs e)
		{
			// A cancelled dialog writes nothing, so the stored folder keeps its previous value.
			if (e.IsConfirmed())
			{
				IniFileHelper.WriteFileKeyContent(AppConfig.ToolFileSectionPath, "Path", e.Folder(), AppState.dataDirectory);
			}
		}

		private void BrowserButton_Click(object sender, RoutedEventArgs e)
		{
			BrowserWindow window = new BrowserWindow();
			window.Owner = this;
			window.Show();
		}

		private void PromptButton_Click(object sender, RoutedEventArgs e)
		{
			PromptWindow window = new PromptWindow();
			window.Owner = this;
			window.ShowDialog();
		}
	}
}
