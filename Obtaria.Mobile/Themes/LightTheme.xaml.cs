using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Obtaria.Mobile.Themes
{
    public partial class LightTheme : ResourceDictionary
    {
        public LightTheme()
        {
            // Loads BaseTheme styles through Source, then the light colour keys those styles look up.
            InitializeComponent();
        }
    }
}
