/*
 * A one-way binding converter that collapses the target when the bound value's text equals a
 * string from StringLookup and shows it otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace App.Desktop
{
	public sealed class StringToVisibilityConverter : IValueConverter
	{
		public StringToVisibilityConverter()
		{
		}
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var str = value?.ToString();
            if(str == StringLookup.Get(1092375993))
            {
            	return Visibility.Collapsed;
            }else{
            	return Visibility.Visible;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only source-to-target conversion is supported.
            throw new NotSupportedException();
        }
	}
}
