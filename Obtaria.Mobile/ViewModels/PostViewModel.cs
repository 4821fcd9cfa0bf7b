using System;
using System.Web;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace Obtaria.Mobile.ViewModels
{
    [QueryProperty(nameof(PostId), "postId")]
    [QueryProperty(nameof(PostTitle), "postTitle")]
    public class PostViewModel : BaseViewModel
    {
        private Xamarin.Forms.WebViewSource webViewSource;
        public string PostId { get => postId; set {
                SetProperty(ref postId, value);
                WebViewSource = new UrlWebViewSource { Url = "https://shop.example/postforapp/" + postId + "/?theme=" + (AppInfo.RequestedTheme == AppTheme.Dark ? "dark" : "light") };
            } }
        public string PostTitle { get => postTitle; set
            {
                SetProperty(ref postTitle, value);
                Title = HttpUtility.UrlDecode(value);
            } }
        public WebViewSource WebViewSource { get => webViewSource; set => SetProperty(ref webViewSource, value); }
        public ICommand ShareCommand { get; }
        private string postId = "1";
        private string postTitle = "المدونة";
        public PostViewModel()
        {
            Title = "المدونة";
            ShareCommand = new Command(Share);
            WebViewSource = new HtmlWebViewSource
            {
                Html = $"<html><head><style>html,body {{ background-color: {Application.Current.Resources["BackgroundColor"]} }}</style></head><body></body></html>",
            };
        }

        private async void Share()
        {
            await Xamarin.Essentials.Share.RequestAsync(new ShareTextRequest
            {
                Title = Title,
                Subject = "Sample Store",
                Text = Title + Environment.NewLine + "https://shop.example/b/" + postId,
            });
        }
    }
}
