/*
 * Shortens strings longer than 70 characters to their first 70 plus "...", e.g. 75 characters
 * become 73. Non-strings and null pass through unchanged, and converting back is unsupported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Obtaria.Mobile.Converters
{
	public class LabelMaxLengthConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string val = value as string;

			if (val == null) return value;

			if (val.Length > 70)
				return val.Substring(0, 70) + "...";
			else
				return val;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
