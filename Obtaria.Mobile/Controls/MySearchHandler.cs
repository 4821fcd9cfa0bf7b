/*
 * A Shell search handler whose query-change and item-selection overrides only forward to the base
 * SearchHandler.
 */
using Xamarin.Forms;

namespace Obtaria.Mobile.Controls
{
	public class MySearchHandler : SearchHandler
	{
		protected override void OnQueryChanged(string oldValue, string newValue)
		{
			base.OnQueryChanged(oldValue, newValue);
		}

		protected override void OnItemSelected(object item)
		{
			base.OnItemSelected(item);
		}
	}
}
