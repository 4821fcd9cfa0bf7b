using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Obtaria.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutView : ContentPage
    {
        /// <summary>
        /// The XAML creates the AboutViewModel binding context, so none is set here.
        /// </summary>
        public AboutView() => InitializeComponent();
    }
}
