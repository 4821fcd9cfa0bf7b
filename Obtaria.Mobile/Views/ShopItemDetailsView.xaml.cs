/*
 * Xamarin.Forms page with no logic of its own; its layout is declared in XAML.
 */
using Xamarin.Forms;

namespace Obtaria.Mobile.Views
{
    public partial class ShopItemDetailsView : ContentPage
    {
        public ShopItemDetailsView()
        {
            // Builds the controls declared in XAML, which stay null until this runs.
            InitializeComponent();
        }
    }
}
