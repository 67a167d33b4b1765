using System;
using System.Windows;

namespace App.Desktop
{
	/// <summary>
	/// Shows messages on the UI thread, since background tasks call it too.
	/// </summary>
	public static class DispatchHelper
	{
		private static bool confirmed;

		/// <summary>
		/// The user's yes to the last Question or Confirm message.
		/// </summary>
		public static bool Confirmed
		{
			get { return confirmed; }
		}

		public static void ShowMessage(MessageKind kind, string message, string caption)
		{
			Application.Current.Dispatcher.Invoke(new Action(() =>
			{
				MessageBoxButton button = MessageBoxButton.OK;
				MessageBoxImage image = MessageBoxImage.Information;
				switch (kind)
				{
					case MessageKind.Question:
						button = MessageBoxButton.YesNo;
						image = MessageBoxImage.Question;
						break;
					case MessageKind.Confirm:
						button = MessageBoxButton.OKCancel;
						image = MessageBoxImage.Question;
						break;
					case MessageKind.Warning:
						image = MessageBoxImage.Warning;
						break;
					case MessageKind.Error:
						image = MessageBoxImage.Error;
						break;
				}
				MessageBoxResult result = MessageBox.Show(message, caption ?? string.Empty, button, image);
				if (kind == MessageKind.Question || kind == MessageKind.Confirm)
				{
					confirmed = result == MessageBoxResult.Yes || result == MessageBoxResult.OK;
				}
			}));
		}
	}
}
