/*
 * Drives a paged, searchable list of blog posts. The constructor starts the first load on a
 * background task. LoadItems fetches a page at the current offset and search text and applies it
 * to Posts on the main thread. Load-more, refresh and search all end in LoadItems; refresh and
 * search first reset offset to 0 so that the next page replaces the list.
 */
using Obtaria.Mobile.Models;
using Obtaria.Mobile.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace Obtaria.Mobile.ViewModels
{
    public class BlogViewModel : BaseViewModel
    {
        /// <summary>
        /// Counts posts already requested. It moves forward by 10 per page inside the main-thread
        /// callback, and Refresh and Search set it back to 0.
        /// </summary>
        private int offset = 0;
        private string searchText;
        public string SearchText
        {
            get => searchText;
            set
            {
                // first is true only while the field is still null, so the first assignment never
                // searches. Any later change to null or empty reruns the search and reloads the
                // unfiltered list.
                var first = searchText == null;
                SetProperty(ref searchText, value);
                if (!first && string.IsNullOrEmpty(value))
                {
                    SearchCommand.Execute(null);
                }
            }
        }
        private bool moreAvailable = true;
        private bool isRefreshing;
        public bool IsRefreshing
        {
            get => isRefreshing;
            set => SetProperty(ref isRefreshing, value);
        }
        public ObservableCollection<Post> Posts { get; }
        public ICommand LoadPostsCommand { get; }
        public ICommand LoadMoreCommand { get; }
        public ICommand RefreshCommand { get; }
        public ICommand GoToPostCommand { get; }
        public ICommand SearchCommand { get; }
        public ICommand AboutCommand { get; }
        public BlogViewModel()
        {
            Title = "المدونة";

            Posts = new ObservableCollection<Post>();
            LoadPostsCommand = new Command(async () => await LoadItems());
            LoadMoreCommand = new Command(async () => await LoadMore());
            RefreshCommand = new Command(Refresh);
            GoToPostCommand = new Command<Post>(GoToPost);
            SearchCommand = new Command(Search);
            AboutCommand = new Command(About);
            Task.Run(LoadItems);
        }

        private async Task LoadItems()
        {
            // A second call while a page is in flight returns without fetching anything.
            if (IsBusy) return;
            IsBusy = true;
            var res = await WebService.GetPostsAsync(offset, searchText);
            if (res != null)
            {
                // A full page of 10 means more may follow. A page of 7, for example, makes
                // LoadMore do nothing until a refresh or search.
                moreAvailable = res.Count >= 10;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // At offset 0 the old posts are cleared before the page is added. At offset 10
                    // the page is appended.
                    if (offset < 1)
                    {
                        Posts.Clear();
                    }
                    offset += 10;
                    foreach (var item in res)
                    {
                        Posts.Add(item);
                    }
                });
            }
            // Runs even when res is null, so the flags are always cleared, and it is queued behind
            // the page update.
            MainThread.BeginInvokeOnMainThread(() => IsBusy = IsRefreshing = false);
        }

        private async Task LoadMore()
        {
            if (moreAvailable)
            {
                await LoadItems();
            }
        }

        private void Refresh()
        {
            offset = 0;
            LoadPostsCommand.Execute(null);
        }

        private async void GoToPost(Post post)
        {
            // The title is escaped so that spaces or ampersands cannot break the query string.
            await Xamarin.Forms.Shell.Current.GoToAsync($"/post?postId={post.Id}&postTitle={Uri.EscapeDataString(post.Title)}");
        }
        private void Search()
        {
            offset = 0;
            LoadPostsCommand.Execute(null);
        }
        private async void About() => await Xamarin.Forms.Shell.Current.GoToAsync($"/about");
    }
}
