/*
 * Signature of the callback BrowserHost runs when the page asks to close its window.
 */
using System.Windows;

namespace App.Desktop
{
	public delegate void NavigationCallback(object sender, RoutedEventArgs e);
}
