/*
 * Maps a bool to a color: the app's AccentColor resource when true, a fixed grey when false.
 * ConvertBack returns true only for the accent color.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Obtaria.Mobile.Converters
{
	public class IsEnabledToColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The AccentColor key must exist in the application resources for either branch of
			// this converter to work.
			return ((bool)value) ? (Color)Application.Current.Resources["AccentColor"] : Color.FromHex("#acacac");

		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return (Color)value == (Color)Application.Current.Resources["AccentColor"];
		}
	}
}
