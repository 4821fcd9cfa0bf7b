/*
 * Code-behind for a XAML resource dictionary compiled at build time; the constructor loads its
 * declared resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Obtaria.Mobile.Themes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseTheme : ResourceDictionary
    {
        public BaseTheme()
        {
            InitializeComponent();
        }
    }
}
