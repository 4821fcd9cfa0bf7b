/*
 * Xamarin.Forms page code-behind whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Obtaria.Mobile.ViewModels;

namespace Obtaria.Mobile.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ShopItemsView : ContentPage
	{
		public ShopItemsView()
		{
			// Builds the XAML-declared controls, which are unavailable before this call.
			InitializeComponent();
		}
	}
}
