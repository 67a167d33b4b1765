/*
 * A Border whose only child is an Image; setting the Source dependency property, from code or a
 * binding, rebuilds that image through the change callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace App.Desktop
{
	/// <summary>
	/// Shows the image at the address in Source; an empty address shows nothing.
	/// </summary>
	public sealed class NavigationDot : Border
	{
		public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(string), typeof(NavigationDot), new PropertyMetadata(string.Empty, OnSourceChanged));

		private readonly Image image = new Image();

		public NavigationDot()
		{
			Child = image;
		}

		public string Source
		{
			get { return (string)GetValue(SourceProperty); }
			set { SetValue(SourceProperty, value); }
		}

		private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The address may be relative or absolute; null and the default empty string both
			// clear the image instead of building a Uri.
			string address = e.NewValue as string;
			((NavigationDot)d).image.Source = string.IsNullOrEmpty(address) ? null : new BitmapImage(new Uri(address, UriKind.RelativeOrAbsolute));
		}
	}
}
