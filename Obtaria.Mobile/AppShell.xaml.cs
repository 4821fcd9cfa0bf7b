/*
 * Loads the shell's XAML, registers four string routes to view types for navigation, then shows
 * the store tab first.
 */
using Plugin.SharedTransitions;
using Xamarin.Forms;

namespace Obtaria.Mobile
{
    public partial class AppShell : SharedTransitionShell
    {
        public AppShell()
        {
            InitializeComponent();
            
            Routing.RegisterRoute("itemdetails", typeof(Views.ShopItemDetailsView));
            Routing.RegisterRoute("shop", typeof(Views.ShopItemsView));
            Routing.RegisterRoute("post", typeof(Views.PostView));
            Routing.RegisterRoute("about", typeof(Views.AboutView));

            // Set only after InitializeComponent, which loads the XAML that tabStore comes from.
            CurrentItem = tabStore;
        }
    }
}
