/*
 * A one-way binding converter that compares the bound value's string form with three fixed strings
 * and returns a bitmap from the matching relative image URI. Any other value leaves the URI empty.
 */
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace App.Desktop
{
	public sealed class ImageSourceConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			string text = value.ToString();
			string uri = string.Empty;
			if (text != null)
			{
				if (!(text == StringLookup.Get(1092372060)))
				{
					if (!(text == StringLookup.Get(1092372586)))
					{
						if (text == StringLookup.Get(1092372729))
						{
							uri = StringLookup.Get(1092379636);
						}
					}
					else
					{
						uri = StringLookup.Get(1092379605);
					}
				}
				else
				{
					uri = StringLookup.Get(1092379575);
				}
			}
			// When no string matches, the Uri is built from an empty relative path.
			return new BitmapImage(new Uri(uri, UriKind.Relative));
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Only the source-to-target direction is supported.
			throw new NotSupportedException();
		}
	}
}
