/*
 * Lists brands ten at a time for a pull-to-refresh, load-more view. Loading starts on a background
 * task from the constructor. Each Load call fetches the page at offset and applies it to Brands on
 * the main thread. Selecting a brand records it in SettingsService and broadcasts "NewBrand",
 * which open item-detail pages answer by popping to root. After that the shop route opens with the
 * brand's id and title.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using Obtaria.Mobile.Models;
using Xamarin.Essentials;
using Obtaria.Mobile.Services;

namespace Obtaria.Mobile.ViewModels
{
    class BrandsViewModel : BaseViewModel
    {
        /// <summary>
        /// The next page starts here. The main-thread callback in Load raises it by 10, and Refresh
        /// and Search set it back to 0.
        /// </summary>
        private int offset = 0;
        private bool isRefreshing;
        public bool IsRefreshing
        {
            get => isRefreshing;
            set => SetProperty(ref isRefreshing, value);
        }
        public ObservableCollection<Brand> Brands { get; }
        public ICommand LoadCommand { get; }
        public ICommand LoadMoreCommand { get; }
        public ICommand RefreshCommand { get; }
        public ICommand GoToBrandCommand { get; }
        public ICommand SearchCommand { get; }
        public ICommand AboutCommand { get; }
        /// <summary>
        /// Becomes false once a page comes back with fewer than 10 brands. LoadMore then stops
        /// fetching until a later full page.
        /// </summary>
        private bool moreAvailable = true;
        public BrandsViewModel()
        {
            Title = "العلامات التجارية";

            Brands = new ObservableCollection<Brand>();
            LoadCommand = new Command(async () => await Load());
            LoadMoreCommand = new Command(async () => await LoadMore());
            RefreshCommand = new Command(Refresh);
            GoToBrandCommand = new Command<Brand>(GoToBrand);
            SearchCommand = new Command(Search);
            AboutCommand = new Command(About);
            Task.Run(Load);
        }
        private async Task Load()
        {
            // IsBusy blocks overlapping fetches. Without it, two pages could be requested at the
            // same offset and appended twice.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            // The search text is always empty here, so Search reloads the first page exactly as
            // Refresh does.
            var res = await WebService.GetBrandsAsync(offset, "");
            if (res != null)
            {
                moreAvailable = res.Count >= 10;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Offset 0 means a fresh start, so existing brands are removed. Otherwise the
                    // page is appended.
                    if (offset < 1)
                    {
                        Brands.Clear();
                    }
                    offset += 10;
                    foreach (var item in res)
                    {
                        Brands.Add(item);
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

        private async void GoToBrand(Brand brand)
        {
            // Stored before navigating so that the shop page can read the selected brand from
            // SettingsService.
            SettingsService.CurrentBrand = brand;
            // Sent before navigation: open item-detail pages pop the current stack to its root,
            // which after navigation would pop the new shop page.
            MessagingCenter.Send(this, "NewBrand");
            // The title is escaped with Uri.EscapeDataString so that it survives as a single query
            // value.
            await Shell.Current.GoToAsync($"/shop?brandId={brand.Id}&brandTitle={Uri.EscapeDataString(brand.Title)}");
        }
        private void Search()
        {
            offset = 0;
            LoadCommand.Execute(null);
        }
        private async void About() => await Shell.Current.GoToAsync($"/about");
    }
}
