using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace App.Desktop
{
	/// <summary>
	/// 首次运行引导: shows the guide's pages one by one; LauncherApp acts when it closes.
	/// </summary>
	public sealed partial class CarouselWindow : Window
	{
		private static readonly string[] Pages = { "pack://application:,,,/Resources/Guide1.png", "pack://application:,,,/Resources/Guide2.png" };
		private int page = 0;

		public CarouselWindow()
		{
			InitializeComponent();
		}

		private void NextButton_Click(object sender, RoutedEventArgs e)
		{
			page++;
			if (page >= Pages.Length)
			{
				Close();
				return;
			}
			PageImage.Source = new BitmapImage(new Uri(Pages[page], UriKind.Absolute));
		}

		private void CloseButton_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
