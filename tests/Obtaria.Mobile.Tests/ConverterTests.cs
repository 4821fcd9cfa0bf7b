/*
 * Checks the value converters the views bind with by calling each one directly on empty, null,
 * boundary and non-string inputs.
 */
using Obtaria.Mobile.Converters;
using Xunit;

namespace Obtaria.Mobile.Tests
{
	public class ConverterTests
	{
		/// <summary>
		/// The target type is object and the parameter and culture are null, so each converter is
		/// judged on the value alone.
		/// </summary>
		static object Convert(Xamarin.Forms.IValueConverter converter, object value) => converter.Convert(value, typeof(object), null, null);

		[Fact]
		public void ConvertersThatTheViewsUseFollowTheirRules()
		{
			Assert.False((bool)Convert(new EmptyStringToBoolConverter(), ""));
			Assert.False((bool)Convert(new EmptyStringToBoolConverter(), null));
			Assert.True((bool)Convert(new EmptyStringToBoolConverter(), "Soaps"));

			string seventy = new string('a', 70);
			Assert.Equal(seventy, Convert(new LabelMaxLengthConverter(), seventy));
			// Seventy characters pass unchanged, and one more is cut back to the first seventy
			// plus an ellipsis. A non-string such as 5 comes back as given.
			Assert.Equal(seventy + "...", Convert(new LabelMaxLengthConverter(), seventy + "b"));
			Assert.Equal(5, Convert(new LabelMaxLengthConverter(), 5));

			Assert.False((bool)Convert(new CountToBoolConverter(), 0));
			Assert.True((bool)Convert(new CountToBoolConverter(), 1));
		}
	}
}
