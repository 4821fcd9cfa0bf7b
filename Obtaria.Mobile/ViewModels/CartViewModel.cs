/*
 * Holds the shopping cart view: the displayed items, the customer's delivery details and a running
 * total that depends on the selected province. CartItems starts as a copy of
 * SettingsService.CartItems. Items added on detail pages arrive through the "NewCartItem" message,
 * and every mutation updates both the stored cart and the displayed collection. CompletePurchase
 * validates the form and submits the order through WebService. It clears the cart only when the
 * returned order id is positive.
 */
using Obtaria.Mobile.Models;
using Obtaria.Mobile.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Obtaria.Mobile.ViewModels
{
    public class CartViewModel : BaseViewModel
    {
        private bool isRefreshing;
        public bool IsRefreshing
        {
            get => isRefreshing;
            set => SetProperty(ref isRefreshing, value);
        }
        private string name;
        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }
        private string address;
        public string Address
        {
            get => address;
            set => SetProperty(ref address, value);
        }
        private string mobile;
        public string Mobile
        {
            get => mobile;
            set => SetProperty(ref mobile, value);
        }
        private string notes;
        public string Notes
        {
            get => notes;
            set => SetProperty(ref notes, value);
        }
        private int selectedProvince;
        public int SelectedProvince
        {
            get => selectedProvince;
            set
            {
                SetProperty(ref selectedProvince, value);
                // Total depends on the province's delivery costs, so its display must refresh
                // whenever the selection changes.
                OnPropertyChanged(nameof(Total));
            }
        }
        /// <summary>
        /// Combines SettingsService.CartTotal with the first and second delivery costs of the
        /// DeliveryCosts entry at the selected index. Index 2, for example, reads the third entry.
        /// Values are formatted with group separators and no decimals.
        /// </summary>
        public string Total => $"المجموع: {SettingsService.CartTotal:#,#.} د.ع. + {ConstsService.DeliveryCosts.ElementAt(selectedProvince).Value[0]:#,#.} د.ع. للتوصيل للمركز أو {ConstsService.DeliveryCosts.ElementAt(selectedProvince).Value[1]:#,#.} د.ع. للتوصيل للأقضية والنواحي";
        public ObservableCollection<CartItem> CartItems { get; }
        public ICommand GoToItemCommand { get; }
        public ICommand CompletePurchaseCommand { get; }
        public ICommand ClearCartCommand { get; }
        public ICommand RefreshCommand { get; }
        public ICommand RemoveItemCommand { get; }
        public CartViewModel()
        {
            Title = "السلة";
            CartItems = new ObservableCollection<CartItem>(SettingsService.CartItems);
            GoToItemCommand = new Command<CartItem>(GoToItem);
            CompletePurchaseCommand = new Command(CompletePurchase);
            ClearCartCommand = new Command(ClearCart);
            RefreshCommand = new Command(Refresh);
            RemoveItemCommand = new Command<CartItem>(RemoveItem);
            // Set through the property so that Total is raised once the initial province is in
            // place.
            SelectedProvince = 0;
            // Lets ShopItemDetailsViewModel push newly added items into this open cart without
            // reloading from SettingsService.
            MessagingCenter.Subscribe<ShopItemDetailsViewModel, CartItem>(this, "NewCartItem", ItemAdded);
        }

        private void ItemAdded(ShopItemDetailsViewModel sender, CartItem item)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Merges by Id. If the cart shows an item with count 2 and 3 more arrive, the
                    // existing entry becomes 5; otherwise the new item is appended.
                    var i = CartItems.FirstOrDefault(x => x.Id == item.Id);
                    if (i == null)
                    {
                        CartItems.Add(item);
                    }
                    else
                    {
                        i.Count += item.Count;
                    }
                    // Any exception inside this block is caught and discarded, so the merge and
                    // the total update are skipped silently.
                    OnPropertyChanged(nameof(Total));
                }
                catch
                {
                }
            });
        }

        private async void GoToItem(CartItem item)
        {
            SettingsService.CurrentShopItem = item.GetShopItem();
            await Shell.Current.GoToAsync("itemdetails");
        }

        private async void CompletePurchase()
        {
            // Every return path below resets IsBusy, including the validation failure.
            IsBusy = true;
            List<string> missing = new List<string>();
            // Name, mobile and address must each contain non-whitespace text. All failures are
            // collected and shown together in one alert.
            if (string.IsNullOrEmpty(Name) || string.IsNullOrWhiteSpace(Name))
                missing.Add("يجب ادخال الاسم");
            if (string.IsNullOrEmpty(Mobile) || string.IsNullOrWhiteSpace(Mobile))
                missing.Add("يجب ادخال رقم الهاتف");
            if (string.IsNullOrEmpty(Address) || string.IsNullOrWhiteSpace(Address))
                missing.Add("يجب ادخال عنوان السكن");
            // The mobile number must be exactly 11 characters; a null mobile also fails this
            // check.
            if (mobile?.Length != 11)
                missing.Add("رقم الهاتف يجب ان يكون 11 رقم");
            if (missing.Count > 0)
            {
                await Shell.Current.DisplayAlert("خطأ", string.Join(Environment.NewLine, missing), "موافق");
                IsBusy = false;
                return;
            }
            // Each cart line is sent as an id and count pair, so the server receives quantities
            // rather than prices per line.
            var keyItems = CartItems.Select(item => new Dictionary<string, int>() { ["id"] = item.Id, ["count"] = item.Count }).ToList();
            // The selected province's key is prefixed to the address, separated by " | ".
            var purchaseId = await WebService.SubmitOrderAsync(name, mobile, ConstsService.DeliveryCosts.ElementAt(selectedProvince).Key + " | " + address, SettingsService.CartTotal, keyItems, notes);
            // A positive id means the order was accepted. Any other value keeps the cart so the
            // user can retry.
            if (purchaseId > 0)
            {
                await Shell.Current.DisplayAlert("تم", $"تم ارسال طلبك بنجاح. سيتم التواصل مع بأقرب فرصة{Environment.NewLine}رقم طلبك هو: {purchaseId}.", "موافق");
                ClearCart();
            }
            else
            {
                await Shell.Current.DisplayAlert("خطأ", "نعتذر لكن لم نتمكن من ارسال طلبك. نرجو المحاولة مرة اخرى", "موافق");
            }
            IsBusy = false;
        }

        private void ClearCart()
        {
            // Empties the stored cart as well as the displayed list, so a refresh does not bring
            // the items back.
            SettingsService.ClearCart();
            CartItems.Clear();
            OnPropertyChanged(nameof(Total));
        }

        private void Refresh()
        {
            // Rebuilds the displayed list from the stored cart, picking up changes made elsewhere.
            CartItems.Clear();
            foreach (var item in SettingsService.CartItems)
            {
                CartItems.Add(item);
                OnPropertyChanged(nameof(Total));
            }
            IsRefreshing = false;
        }

        private void RemoveItem(CartItem item)
        {
            // Removes the item from storage and from the view, then raises Total.
            SettingsService.RemoveFromCart(item);
            CartItems.Remove(item);
            OnPropertyChanged(nameof(Total));
        }
    }
}
