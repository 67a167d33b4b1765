using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;

namespace App.Desktop
{
	/// <summary>
	/// Hosts the WinForms WebBrowser in the Border it is given. The page closes the window by
	/// calling window.external.CloseWindow(), which runs the callback kept by SetCloseCallback.
	/// </summary>
	[ComVisible(true)]
	public sealed class BrowserHost : WindowsFormsHost
	{
		private readonly System.Windows.Forms.WebBrowser browser = new System.Windows.Forms.WebBrowser();
		private NavigationCallback closeCallback;

		public BrowserHost(Border border)
		{
			browser.ObjectForScripting = this;
			Child = browser;
			border.Child = this;
		}

		public void SetCloseCallback(NavigationCallback callback)
		{
			closeCallback = callback;
		}

		public System.Windows.Forms.WebBrowser GetBrowser()
		{
			return browser;
		}

		public void CloseWindow()
		{
			if (closeCallback != null)
			{
				closeCallback(this, new RoutedEventArgs());
			}
		}
	}
}
