/*
 * Code-behind for a page whose controls come from build-compiled XAML; it adds no logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Obtaria.Mobile.ViewModels;

namespace Obtaria.Mobile.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PostView : ContentPage
    {
        public PostView()
        {
            // Builds the controls from the XAML; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
