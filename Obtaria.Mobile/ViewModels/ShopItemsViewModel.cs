/*
 * Backs a paged list of shop items that can be filtered by one category or one brand, and by
 * search text. Route query values set the filter properties. A real id clears the list, resets
 * paging and starts a load, and it resets the other filter to "0", so category and brand exclude
 * each other. LoadItems fetches the page at offset from WebService and applies it on the main
 * thread, where offset advances by ten. Refresh, search, load-more and the filter-removal commands
 * all run through LoadItems, sharing offset and the filter fields.
 */
using Obtaria.Mobile.Models;
using Obtaria.Mobile.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Obtaria.Mobile.ViewModels
{
    /// <summary>
    /// Shell navigation fills these properties from the route query; the two titles are URL-decoded
    /// in their setters.
    /// </summary>
    [QueryProperty(nameof(CatId), "catId")]
    [QueryProperty(nameof(BrandId), "brandId")]
    [QueryProperty(nameof(CatTitle), "catTitle")]
    [QueryProperty(nameof(BrandTitle), "brandTitle")]
    public class ShopItemsViewModel : BaseViewModel
    {
        /// <summary>
        /// Set from the size of the last page received; while false, LoadMore requests nothing.
        /// </summary>
        private bool moreAvailable = true;
        /// <summary>
        /// Start position of the next page to request: set to 0 to restart the list, and advanced
        /// by 10 only when a page is actually applied.
        /// </summary>
        private int offset;
        private string catId;
        private string catTitle;
        private string brandId;
        private string brandTitle;
        private bool isRefreshing;
        private string searchText;

        public string CatId
        {
            get => catId;
            set
            {
                SetProperty(ref catId, value);

                // Only a real category (not empty or "0") restarts the list; "0" means no
                // category, so assigning it as a reset does not reload.
                if (!String.IsNullOrEmpty(value) && value != "0")
                {
                    offset = 0;

                    ShopItems.Clear();

                    // Clearing the brand goes through its setter with "0", which does not reload,
                    // so only the load below runs.
                    if (brandId != "0" && !String.IsNullOrEmpty(brandId))
                    {
                        BrandId = "0";
                        BrandTitle = "";
                    }

                    LoadItemsCommand.Execute(null);
                }
            }
        }

        public string CatTitle
        {
            get => catTitle;
            set
            {
                SetProperty(ref catTitle, HttpUtility.UrlDecode(value));
                // An empty title falls back to the default shop title.
                Title = String.IsNullOrEmpty(catTitle) ? "المتجر" : catTitle;
            }
        }

        public string BrandId
        {
            get => brandId;
            set
            {
                SetProperty(ref brandId, value);

                if (!String.IsNullOrEmpty(value) && value != "0")
                {
                    offset = 0;

                    ShopItems.Clear();

                    // Mirror of the category case: choosing a brand drops any category filter.
                    if (catId != "0" && !String.IsNullOrEmpty(catId))
                    {
                        CatId = "0";
                        CatTitle = "";
                    }

                    LoadItemsCommand.Execute(null);
                }
            }
        }

        public string BrandTitle
        {
            get => brandTitle;
            set
            {
                SetProperty(ref brandTitle, HttpUtility.UrlDecode(value));
                Title = String.IsNullOrEmpty(brandTitle) ? "المتجر" : brandTitle;
            }
        }

        public bool IsRefreshing
        {
            get => isRefreshing;
            set => SetProperty(ref isRefreshing, value);
        }

        public string SearchText 
        { 
            get=>searchText; 
            set
            {
                // Going from null to empty does not search, but clearing text that had been set
                // reloads the list without the search term.
                bool wasNull = searchText == null;
                SetProperty(ref searchText, value);

                if (!wasNull && string.IsNullOrEmpty(value))
                    SearchCommand.Execute(null);
            }
        }

        private int selectedItemId;
        public int SelectedItemId
        {
            get => selectedItemId;
            set => SetProperty(ref selectedItemId, value);
        }

        /// <summary>
        /// Computed, so it is raised by hand whenever a load changes IsBusy or the list.
        /// </summary>
        public bool IsNoteVisible => !IsBusy && (ShopItems == null || ShopItems.Count < 1);

        public ObservableCollection<ShopItem> ShopItems { get; }
        public ICommand LoadItemsCommand { get; }
        public ICommand LoadMoreCommand { get; }
        public ICommand RefreshCommand { get; }
        public ICommand GoToItemCommand { get; }
        public ICommand RemoveCategoryCommand { get; }
        public ICommand RemoveBrandCommand { get; }
        public ICommand SearchCommand { get; }
        public ICommand AboutCommand { get; }

        public ShopItemsViewModel()
        {
            Title = "المتجر";

            ShopItems = new ObservableCollection<ShopItem>();
            LoadItemsCommand = new Command(async () => await LoadItems());
            LoadMoreCommand = new Command(async () => await LoadMore());
            RefreshCommand = new Command(Refresh);
            GoToItemCommand = new Command<ShopItem>(GoToItem);
            RemoveCategoryCommand = new Command(RemoveCategory);
            RemoveBrandCommand = new Command(RemoveBrand);
            SearchCommand = new Command(Search);
            AboutCommand = new Command(About);

            // Starts the first load on a pool thread; its results are still applied on the main
            // thread.
            Task.Run(LoadItems);
        }

        private async Task LoadItems()
        {
            // A new load is skipped while busy only when no filter is set; a load for a category
            // or brand goes ahead even during another.
            if (IsBusy && (catId == "0" || String.IsNullOrEmpty(catId)) && (brandId == "0" || String.IsNullOrEmpty(brandId)))
                return;

            IsBusy = true;

            int requestOffset = offset;
            string requestCatId = catId, requestBrandId = brandId;
            var res = await WebService.GetShopItemsAsync(offset, brandId, catId, searchText);
            if (res != null)
            {
                // A short page marks the end. For example, 7 items set this to false, so LoadMore
                // does nothing until a reset, while exactly 10 items leave it true.
                moreAvailable = res.Count >= 10;

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // A page asked for before the filter or the paging moved on belongs to another
                    // list and is dropped: the first load may start before or after the route's
                    // query is applied, and both may ask for the first page.
                    if (requestOffset != offset || requestCatId != catId || requestBrandId != brandId)
                        return;

                    // A first page replaces the list, which covers Refresh and Search, since their
                    // offset reset does not clear it.
                    if (offset < 1)
                        ShopItems.Clear();

                    // Example: the first page at offset 0 moves offset to 10, so the next LoadMore
                    // asks from 10.
                    offset += 10;
                    foreach (ShopItem item in res)
                        ShopItems.Add(item);
                    OnPropertyChanged(nameof(IsNoteVisible));
                });
            }

            // These run as soon as the web call returns, possibly before the queued main-thread
            // update has added the items.
            IsBusy = false;
            IsRefreshing = false;
            OnPropertyChanged(nameof(IsNoteVisible));
        }

        private async Task LoadMore()
        {
            if (moreAvailable)
                await LoadItems();
        }

        private void Refresh()
        {
            // Existing items stay until the new first page arrives and replaces them.
            offset = 0;
            LoadItemsCommand.Execute(null);
        }

        private async void GoToItem(ShopItem item)
        {
            SelectedItemId = item.Id;

            // The chosen item is handed over through SettingsService, since the route carries no
            // parameters.
            SettingsService.CurrentShopItem = item;
            await Shell.Current.GoToAsync($"/itemdetails");
        }

        private void RemoveCategory()
        {
            CatId = "0";
            CatTitle = "";
            // Setting CatId to "0" does not reload, so the unfiltered list is requested here, from
            // its start.
            offset = 0;
            LoadItemsCommand.Execute(null);
        }

        private void RemoveBrand()
        {
            // Setting BrandId to "0" does not reload, so offset is reset and the load is started
            // here.
            BrandId = "0";
            offset = 0;
            BrandTitle = "";
            LoadItemsCommand.Execute(null);
        }

        private void Search()
        {
            // Restarts from the first page using the current searchText.
            offset = 0;
            LoadItemsCommand.Execute(null);
        }

        private async void About()
        {
            await Shell.Current.GoToAsync($"/about");
        }
    }
}
