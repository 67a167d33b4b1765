/*
 * Hosts a Windows Forms WebBrowser inside a WPF window. The constructor wraps the hostBorder
 * element in a BrowserHost, hands it the close handler, takes the host's browser control and
 * navigates it to an address from StringLookup. The window is dragged by its border, and the
 * minimise button hides it rather than closing it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Forms;


namespace App.Desktop
{
	public sealed partial class BrowserWindow : Window
	{
		private BrowserHost browserHost;
		private System.Windows.Forms.WebBrowser wb;
	
		public Window OwnerWindow = null;
		
		bool isfirst = true;
		
		public BrowserWindow()
		{
			InitializeComponent();
			browserHost = new BrowserHost(hostBorder);
			 // CloseButton_Click goes to the host as a NavigationCallback and is also the close button's
			 // handler.
			 browserHost.SetCloseCallback(new NavigationCallback( CloseButton_Click));
           wb= browserHost.GetBrowser();
           wb.Navigate(new Uri(StringLookup.Get(1092378489)));
		}
		private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
            Owner.Activate();
        }

	    private void WindowBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
	    {
	    	this.DragMove();
	    }
	
	    private void btnMin_Click(object sender, RoutedEventArgs e)
	    {
	    	 // The host is hidden before the window, and neither is closed, so both keep their
	    	 // state.
	    	 browserHost.Visibility=Visibility.Hidden;
	         Visibility =Visibility.Hidden;
	    }
	
	    void InitWindowPosition()
	    {
	        // isfirst makes the centring run only on the first call; later calls leave Left and
	        // Top unchanged.
	        if (isfirst)
	        {
	            double aWidth;//窗体宽度
	            double aHeight;//窗体高度

	            aWidth = SystemParameters.PrimaryScreenWidth;//获取屏幕宽度
	            aHeight = SystemParameters.PrimaryScreenHeight;//获取屏幕高度

	            // For example, a screen 1920 wide and a window 800 wide give Left = 560.
	            Left = (aWidth - this.Width) / 2;
	            Top = (aHeight - this.Height) / 2;

	            isfirst = false;
	        }

	    }
	}
}
