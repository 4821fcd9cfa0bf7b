/*
 * Xamarin.Forms page code-behind that only loads its XAML layout, compiled at build time.
 */
using Obtaria.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Obtaria.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlogView : ContentPage
    {
        public BlogView()
        {
            // Named XAML elements stay null until this call creates them.
            InitializeComponent();
        }
    }
}
