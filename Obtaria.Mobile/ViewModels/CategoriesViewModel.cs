/*
 * Shows product categories in pages of ten, with pull-to-refresh, load-more and search commands.
 * The constructor starts the first load on a background task. Load reads the page at offset from
 * WebService and updates Categories on the main thread. Choosing a category stores it in
 * SettingsService and sends "NewCat" so that open item-detail pages return to root. It then
 * navigates to the shop route with the category's id and title.
 */
using Obtaria.Mobile.Models;
using Obtaria.Mobile.Services;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Obtaria.Mobile.ViewModels
{
    public class CategoriesViewModel : BaseViewModel
    {
        /// <summary>
        /// Marks where the next page begins. The main-thread update in Load adds 10, and Refresh
        /// and Search return it to 0.
        /// </summary>
        private int offset = 0;
        private bool isRefreshing;
        public bool IsRefreshing
        {
            get => isRefreshing;
            set => SetProperty(ref isRefreshing, value);
        }
        public ObservableCollection<Category> Categories { get; }
        public ICommand LoadCommand { get; }
        public ICommand LoadMoreCommand { get; }
        public ICommand RefreshCommand { get; }
        public ICommand GoToCatCommand { get; }
        public ICommand SearchCommand { get; }
        public ICommand AboutCommand { get; }
        /// <summary>
        /// Stays true while pages arrive full. A page of, say, 4 categories sets it false, and
        /// LoadMore does nothing after that.
        /// </summary>
        private bool moreAvailable = true;
        public CategoriesViewModel()
        {
            Title = "الفئات";

            Categories = new ObservableCollection<Category>();
            LoadCommand = new Command(async () => await Load());
            LoadMoreCommand = new Command(async () => LoadMore());
            RefreshCommand = new Command(Refresh);
            GoToCatCommand = new Command<Category>(GoToCat);
            SearchCommand = new Command(Search);
            AboutCommand = new Command(About);
            Task.Run(Load);
        }
        private async Task Load()
        {
            // Skips the call when a load is already running, so the same offset is never fetched
            // twice concurrently.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            // Always fetches with an empty search string, so Search behaves the same as Refresh.
            var res = await WebService.GetCategoriesAsync(offset, "");
            if (res != null)
            {
                moreAvailable = res.Count >= 10;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // A zero offset means the list is being rebuilt, so stale categories are
                    // dropped before the first page is added.
                    if (offset < 1)
                    {
                        Categories.Clear();
                    }
                    offset += 10;
                    foreach (var item in res)
                    {
                        Categories.Add(item);
                    }
                });
            }
            // Queued after the page above, so a load-more cannot start before offset has moved on.
            MainThread.BeginInvokeOnMainThread(() => IsBusy = IsRefreshing = false);
        }

        private async Task LoadMore()
        {
            if (moreAvailable)
            {
                await Load();
            }
        }

        private void Refresh()
        {
            offset = 0;
            LoadCommand.Execute(null);
        }

        private async void GoToCat(Category cat)
        {
            // SettingsService keeps the chosen category for the shop page to read after
            // navigation.
            SettingsService.CurrentCategory = cat;
            // Tells open item-detail pages to pop back to the root before the new category's shop
            // page is pushed, so that page is not popped with them.
            MessagingCenter.Send(this, "NewCat");
            // Escaping the title keeps characters such as & or = from splitting the query string.
            await Shell.Current.GoToAsync($"/shop?catId={cat.Id}&catTitle={Uri.EscapeDataString(cat.Title)}");
        }
        private void Search()
        {
            offset = 0;
            LoadCommand.Execute(null);
        }
        private async void About() => await Shell.Current.GoToAsync($"/about");
    }
}
