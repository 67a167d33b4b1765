/*
 * Collects a reason and a short description for one file and sends them as a report through
 * FileRepository.FileReport, using the current user's token. SetFile must be called before the
 * user submits, because the request uses the file_id of whatever FileDetails the window holds.
 * TextChanged keeps the description at 150 characters or fewer, and Submit checks the length again
 * before sending. The window closes only after a successful report; on failure it stays open so
 * the user can try again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BrineNix.ToolBox.Model.Data;
using BrineNix.ToolBox.Model.Repository;

namespace App.Desktop
{
	public sealed partial class FileReportWindow : Window
	{
		/// <summary>
		/// Holds a newly constructed FileDetails until SetFile replaces it, so this field is never
		/// null.
		/// </summary>
		private FileDetails file = new FileDetails();

		/// <summary>
		/// Most recent description of 150 characters or fewer; TextChanged puts it back when an
		/// edit goes over the limit.
		/// </summary>
		private string lastDescription = string.Empty;

		public FileReportWindow()
		{
			this.InitializeComponent();
		}

		private void CloseButton_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		public void SetFile(FileDetails details)
		{
			this.FileNameText.Text = details.name;
			this.file = details;
		}

		private async void SubmitButton_Click(object sender, RoutedEventArgs e)
		{
			string text = this.DescriptionTextBox.Text;
			if (string.IsNullOrWhiteSpace(text))
			{
				DispatchHelper.ShowMessage(MessageKind.Warning, this.FindResource(StringLookup.Get(1092378169)).ToString(), null);
				return;
			}
			// A second guard besides TextChanged: 150 characters are accepted and 151 are
			// rejected.
			if (text.Length > 150)
			{
				DispatchHelper.ShowMessage(MessageKind.Warning, this.FindResource(StringLookup.Get(1092378189)).ToString(), null);
				return;
			}
			// Starts with the default reason, and each checked radio button then overwrites it in
			// this order. If several were checked, the last one checked here wins; if none is
			// checked, the default remains.
			string reason = StringLookup.Get(1092372060);
			if (this.FirstReasonRadio.IsChecked.Value)
			{
				reason = StringLookup.Get(1092372586);
			}
			if (this.SecondReasonRadio.IsChecked.Value)
			{
				reason = StringLookup.Get(1092372729);
			}
			if (this.ThirdReasonRadio.IsChecked.Value)
			{
				reason = StringLookup.Get(1092378208);
			}
			if (this.FourthReasonRadio.IsChecked.Value)
			{
				reason = StringLookup.Get(1092378216);
			}
			if (this.DefaultReasonRadio.IsChecked.Value)
			{
				reason = StringLookup.Get(1092372060);
			}
			// Nothing after this await runs until the report call completes.
			FileOperationResult fileOperationResult = await FileRepository.FileReport(AppState.CurrentUser().Token, this.file.file_id, reason, text);
			if (fileOperationResult.status)
			{
				DispatchHelper.ShowMessage(MessageKind.Success, this.FindResource(StringLookup.Get(1092378224)).ToString(), null);
				this.Close();
			}
			else
			{
				// One specific info value is replaced by a localized resource message; any other
				// failure text is shown as the service returned it.
				if (fileOperationResult.info == StringLookup.Get(1092378244))
				{
					DispatchHelper.ShowMessage(MessageKind.Warning, this.FindResource(StringLookup.Get(1092378271)).ToString(), null);
				}
				else
				{
					DispatchHelper.ShowMessage(MessageKind.Warning, fileOperationResult.info, null);
				}
			}
		}

		private void DescriptionTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			string text = this.DescriptionTextBox.Text;
			if (text.Length <= 150)
			{
				this.lastDescription = text;
			}
			else
			{
				// Restores the previous text, which raises TextChanged again; that text is at most
				// 150 characters, so the second call only saves it. For example, pasting text that
				// would make 160 characters undoes the whole paste.
				this.DescriptionTextBox.Text = this.lastDescription;
			}
		}
	}
}
