/*
 * Backs the about page: it sets the page title and exposes two commands whose handlers open fixed
 * web pages in the device's external browser through Xamarin.Essentials Browser.
 */
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Obtaria.Mobile.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        public ICommand DevSiteCommand { get; }
        public ICommand OpenSuggestionsCommand { get; }
        public AboutViewModel()
        {
            Title = "عن التطبيق";
            DevSiteCommand = new Command(DevSite);
            OpenSuggestionsCommand = new Command(OpenSuggestions);
        }
        /// <summary>
        /// Both handlers are async void, so executing a command returns at once and the browser
        /// opens afterwards.
        /// </summary>
        private async void DevSite() => await Browser.OpenAsync("https://developer.example", BrowserLaunchMode.External);
        private async void OpenSuggestions() => await Browser.OpenAsync("https://shop.example/s/", BrowserLaunchMode.External);
    }
}
