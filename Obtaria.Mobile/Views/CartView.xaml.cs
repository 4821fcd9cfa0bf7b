using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Obtaria.Mobile.Views
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CartView : ContentPage
    {
        public CartView()
        {
            // InitializeComponent builds the XAML tree, which creates this page's CartViewModel
            // binding context.
            InitializeComponent();
        }
    }
}
