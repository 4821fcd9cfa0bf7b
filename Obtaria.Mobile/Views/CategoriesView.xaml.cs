using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Obtaria.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategoriesView : ContentPage
    {
        /// <summary>
        /// The XAML creates the CategoriesViewModel binding context, so none is set here.
        /// </summary>
        public CategoriesView() => InitializeComponent();
    }
}
