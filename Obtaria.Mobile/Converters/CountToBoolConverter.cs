/*
 * Maps a bound count to a bool for one-way bindings; converting back throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Obtaria.Mobile.Converters
{
	public class CountToBoolConverter : IValueConverter
	{
		/// <summary>
		/// True for a count above zero.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Null, non-int values, zero and negative counts all give false.
			return value is int count && count > 0;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
