/*
 * A one-way binding converter that cuts text to the character count given as the converter
 * parameter and adds an ellipsis when it cuts.
 */
using System;
using System.Windows.Data;

namespace App.Desktop
{
	public sealed class TextTruncateConverter : IValueConverter
	{
		public TextTruncateConverter()
		{
		}
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
        	if(value==null){
        		return string.Empty;
        	}
            var str = value.ToString();
            int strint;
            // A missing or non-integer parameter yields an empty string, not the full text.
            if (parameter != null && int.TryParse( parameter.ToString(),out strint))
            {
            	if (str.Length > strint)
		        {
		            // For example, parameter 5 turns "Settings" into "Setti...", so the result can
		            // be up to three characters longer than the count.
		            return  str.Substring(0,strint) + "...";
		        }else{
		        	return  str;
		        }
            }else{
            	return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
	}
}
