/*
 * Xamarin.Forms page compiled from XAML, with its layout and content defined in markup.
 */
using Obtaria.Mobile.ViewModels;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Obtaria.Mobile.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BrandsView : ContentPage {
        /// <summary>
        /// InitializeComponent builds the page from its compiled XAML.
        /// </summary>
        public BrandsView() => InitializeComponent();
    }
}
