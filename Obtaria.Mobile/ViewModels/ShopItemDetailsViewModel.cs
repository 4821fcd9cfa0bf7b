/*
 * Shows one shop item and lets the user add a chosen quantity to the cart or share it. It first
 * displays SettingsService.CurrentShopItem, which the cart sets before navigating here. An
 * "itemId" query value then fetches the item from WebService and replaces it. Adding to the cart
 * notifies an open CartViewModel and saves the item through SettingsService. The instance listens
 * for "NewCat" and "NewBrand" and pops the navigation stack to root.
 */
using Obtaria.Mobile.Models;
using Obtaria.Mobile.Services;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace Obtaria.Mobile.ViewModels
{
    /// <summary>
    /// nameof(itemId) evaluates to "itemId", which is the query key Shell binds to ItemId.
    /// </summary>
    [QueryProperty(nameof(ItemId), nameof(itemId))]
    public class ShopItemDetailsViewModel : BaseViewModel
    {
        private ShopItem shopItem;
        private string itemId = "0";
        public string ItemId
        {
            get => itemId;
            set
            {
                SetProperty(ref itemId, value);
                // The command has no CanExecute predicate, so every assigned id triggers a fetch.
                if (LoadItemCommand.CanExecute(null))
                {
                    LoadItemCommand.Execute(null);
                }
            }
        }
        private int count = 1;
        public int Count { get => count; set => SetProperty(ref count, value); }
        public ShopItem ShopItem
        {
            get => shopItem;
            set
            {
                SetProperty(ref shopItem, value);
                // Falls back to a fixed title while no item is loaded.
                Title = shopItem?.Title ?? "التفاصيل";
            }
        }
        public ICommand AddToCartCommand { get; }
        public ICommand LoadItemCommand { get; }
        public ICommand ShareCommand { get; }
        public ShopItemDetailsViewModel()
        {
            ShopItem = SettingsService.CurrentShopItem;
            AddToCartCommand = new Command(AddToCart);
            LoadItemCommand = new Command(LoadItem);
            ShareCommand = new Command(Share);

            MessagingCenter.Subscribe<CategoriesViewModel>(this, "NewCat", (s) => MainThread.BeginInvokeOnMainThread(async () => await Shell.Current.Navigation.PopToRootAsync()));
            MessagingCenter.Subscribe<BrandsViewModel>(this, "NewBrand", (s) => MainThread.BeginInvokeOnMainThread(async () => await Shell.Current.Navigation.PopToRootAsync()));
        }

        private async void AddToCart()
        {
            // A count of zero or less does nothing, so no empty cart line or message is produced.
            if (Count > 0)
            {
                var item = new CartItem(ShopItem, Count);
                // The message goes out before the item is saved, so an open cart merges the item
                // into its list without reloading.
                MessagingCenter.Send(this, "NewCartItem", item);
                SettingsService.AddToCart(item);
                await Shell.Current.DisplayAlert("تمت الاضافة", string.Format("تمت اضافة {0} قطعة بنجاح", Count), "موافق");
            }
        }

        private async void LoadItem()
        {
            var itm = await WebService.GetShopItemAsync(itemId);
            // A failed fetch leaves the item that is already shown.
            if (itm == null) return;
            SettingsService.CurrentShopItem = itm;
            ShopItem = itm;
        }
        private async void Share()
        {
            await Xamarin.Essentials.Share.RequestAsync(new ShareTextRequest
            {
                Title = shopItem.Title,
                Subject = "Sample Store",
                Text = $"{shopItem.Title}{Environment.NewLine}https://shop.example/c/{shopItem.Category}/i/{shopItem.Id}",
            });
        }
    }
}
