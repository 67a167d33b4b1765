/*
 * An empty WPF Window subclass with no added state or behaviour.
 */
using System.Windows;
using System.Windows.Controls;

namespace App.Desktop
{
	public class BlankWindow : Window
	{
		public BlankWindow()
		{
		}
	}
}
