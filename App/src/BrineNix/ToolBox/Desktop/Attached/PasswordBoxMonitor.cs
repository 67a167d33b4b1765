/*
 * Gives a PasswordBox two attached properties so that its password can be read or bound. When
 * IsMonitoring becomes true, a static handler is attached to PasswordChanged, and each change
 * copies the box's Password into the attached Password property. When IsMonitoring becomes false,
 * the handler is removed. On a target that is not a PasswordBox, setting IsMonitoring subscribes
 * nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrineNix.ToolBox.Desktop.Attached
{
	public class PasswordBoxMonitor : DependencyObject
	{
		private static void OnIsMonitoringChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			PasswordBox passwordBox = d as PasswordBox;
			if (passwordBox != null)
			{
				// WPF calls this only when the value actually changes, so setting true twice in a
				// row does not add the handler twice.
				if ((bool)e.NewValue)
				{
					passwordBox.PasswordChanged += PasswordBoxMonitor.PasswordBox_PasswordChanged;
				}
				else
				{
					passwordBox.PasswordChanged -= PasswordBoxMonitor.PasswordBox_PasswordChanged;
				}
			}
		}

		private static void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
		{
			PasswordBox passwordBox = sender as PasswordBox;
			if (passwordBox != null)
			{
				// The copy goes one way only: Password has no change callback, so writing the
				// attached property does not change the box.
				PasswordBoxMonitor.SetPassword(passwordBox, passwordBox.Password);
			}
		}

		public static bool GetIsMonitoring(DependencyObject obj)
		{
			return (bool)obj.GetValue(PasswordBoxMonitor.IsMonitoringProperty);
		}

		public static void SetIsMonitoring(DependencyObject obj, bool value)
		{
			obj.SetValue(PasswordBoxMonitor.IsMonitoringProperty, value);
		}

		public static string GetPassword(DependencyObject obj)
		{
			return (string)obj.GetValue(PasswordBoxMonitor.PasswordProperty);
		}

		public static void SetPassword(DependencyObject obj, string value)
		{
			obj.SetValue(PasswordBoxMonitor.PasswordProperty, value);
		}

		public static readonly DependencyProperty IsMonitoringProperty = DependencyProperty.RegisterAttached(StringLookup.Get(1092372138), typeof(bool), typeof(PasswordBoxMonitor), new UIPropertyMetadata(false, OnIsMonitoringChanged));

		/// <summary>
		/// Reads as an empty string until the first password change is copied in.
		/// </summary>
		public static readonly DependencyProperty PasswordProperty = DependencyProperty.RegisterAttached(StringLookup.Get(1092372153), typeof(string), typeof(PasswordBoxMonitor), new UIPropertyMetadata(string.Empty));
	}
}
