/*
 * Declares an empty Xamarin.Forms view type with no properties or behavior of its own.
 */
using Xamarin.Forms;

namespace Obtaria.Mobile.Controls
{
	public class MyAdView : View
	{
		public MyAdView()
		{
			
		}
	}
}
