/*
 * Binding converter that gives true for a non-empty string and false for null or empty; converting
 * back is unsupported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Obtaria.Mobile.Converters
{
	public class EmptyStringToBoolConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A non-string value fails the cast and throws, while null casts fine and yields
			// false.
			return !string.IsNullOrEmpty((string)value);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
