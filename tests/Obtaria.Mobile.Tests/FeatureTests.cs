/*
 * Drives the running app through text commands to check whole user flows. Each test opens a tab,
 * then sets view-model properties or invokes commands through Run, and reads results from the
 * bound view model via Context or from the text Run returns. FirstPage is the id list of the
 * unfiltered shop, so resetting a search or filter is checked against it.
 */
using Obtaria.Mobile.Services;
using Obtaria.Mobile.Themes;
using Obtaria.Mobile.ViewModels;
using Obtaria.Mobile.Views;
using PhoneHost;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace Obtaria.Mobile.Tests
{
	public class FeatureTests : AppTests
	{
		public FeatureTests(AppFixture fixture) : base(fixture)
		{
		}

		[Fact]
		public void SearchListsMatchingItemsAndClearingReloadsTheWholeList()
		{
			Open(1);
			var shop = Context<ShopItemsViewModel>();
			// A term that nothing matches empties the list and shows the note in its place.
			Run("set SearchText nothing-like-this");
			Run("do SearchCommand");
			Assert.Empty(shop.ShopItems);
			Assert.True(shop.IsNoteVisible);

			Run("set SearchText soap");
			Run("do SearchCommand");
			// "soap" matches every fifth item, from id 1 to id 21.
			Assert.Equal(new[] { 1, 6, 11, 16, 21 }, shop.ShopItems.Select(i => i.Id));

			// Setting the text to empty reloads the unfiltered first page on its own, without
			// running SearchCommand.
			Run("set SearchText");
			Assert.Equal(FirstPage, shop.ShopItems.Select(i => i.Id));
		}

		[Fact]
		public void CategoryOpensTheShopFilteredAndRemovingItShowsTheListFromItsStart()
		{
			Open(1);
			Run("do GoToItemCommand 0");
			Assert.Contains("[4] Shampoos", Open(3));
			Run("do GoToCatCommand 1");
			var shop = Context<ShopItemsViewModel>();
			Assert.Equal("Oils", shop.Title);
			Assert.Equal(new[] { 2, 7, 17, 22 }, shop.ShopItems.Select(i => i.Id));

			// Removing the category brings back the default store title as well as the first page.
			Run("do RemoveCategoryCommand");
			Assert.Equal("المتجر", shop.Title);
			Assert.Equal(FirstPage, shop.ShopItems.Select(i => i.Id));
		}

		[Fact]
		public void BrandOpensTheShopFilteredAndRemovingItShowsTheListFromItsStart()
		{
			Assert.Contains("[3] Tigris", Open(4));
			Run("do GoToBrandCommand 3");
			var shop = Context<ShopItemsViewModel>();
			Assert.Equal("Tigris", shop.Title);
			Assert.Equal(new[] { 4, 8, 16, 20, 24 }, shop.ShopItems.Select(i => i.Id));

			Run("do RemoveBrandCommand");
			Assert.Equal(FirstPage, shop.ShopItems.Select(i => i.Id));
		}

		[Fact]
		public void ItemDetailsAddToTheCartAndShare()
		{
			// The single-line check below relies on FillCart with no pairs leaving no other lines
			// in the cart.
			FillCart();
			Open(1);
			Run("do GoToItemCommand 2");
			Assert.Equal("Oud Perfume", Context<ShopItemDetailsViewModel>().ShopItem.Title);

			Run("set Count 3");
			Assert.Contains("alert: تمت الاضافة: تمت اضافة 3 قطعة بنجاح", Run("do AddToCartCommand"));
			var line = Assert.Single(SettingsService.CartItems);
			// The stored line keeps the item id and the chosen count, which here are id 3 and
			// count 3.
			Assert.Equal((3, 3), (line.Id, line.Count));
			Assert.Contains("share: Oud Perfume | Sample Store | Oud Perfume https://shop.example/c/3/i/3", Run("do ShareCommand"));
		}

		[Fact]
		public void CartTotalsItemsWithTheProvinceDeliveryAndRemovesAndClears()
		{
			// The second value of each pair is the count, as the checkout payload confirms for the
			// pair (1, 2).
			FillCart((0, 2), (2, 1));
			Run("do RefreshCommand");
			var cart = Context<CartViewModel>();
			Assert.Equal(new[] { 1, 3 }, cart.CartItems.Select(i => i.Id));
			Run("set SelectedProvince 2");
			// Province 2 adds 8,000 for delivery to the 27,500 sum of the items, and a second
			// delivery figure of 10,000 follows.
			Assert.StartsWith("المجموع: 27,500 د.ع. + 8,000 د.ع. للتوصيل للمركز أو 10,000 د.ع.", cart.Total);

			Run("do GoToItemCommand 1");
			Assert.Equal("Oud Perfume", Context<ShopItemDetailsViewModel>().ShopItem.Title);
			Run("back");

			Run("do RemoveItemCommand 0");
			// Removing position 0, which is id 1, leaves only id 3. So id 3 costs 12,500, and the
			// two units of id 1 made up the other 15,000.
			Assert.StartsWith("المجموع: 12,500 د.ع.", cart.Total);
			Run("do ClearCartCommand");
			Assert.Empty(cart.CartItems);
			Assert.Empty(SettingsService.CartItems);
			Assert.Equal(0, SettingsService.CartTotal);
		}

		[Fact]
		public void CheckoutPostsTheOrderAlertsItsNumberAndClearsTheCart()
		{
			FillCart((1, 2));
			Run("set Name Ali");
			Run("set Mobile 07701234567");
			Run("set SelectedProvince 2");
			Run("set Address Street 1");
			Run("set Notes ring twice");
			string text = Run("do CompletePurchaseCommand");

			// Province 2 is sent as BAGHDAD before the address. The total of 16000 is two units of
			// id 2 at its 8,000 sale price, with no delivery charge.
			Assert.Contains("\"name\":\"Ali\",\"mobile\":\"07701234567\",\"address\":\"BAGHDAD | Street 1\",\"total\":16000,\"items\":[{\"id\":2,\"count\":2}],\"notes\":\"ring twice\"", text);
			// The order number in the alert must be a positive integer with no leading zero.
			Assert.Matches("alert: تم: .* رقم طلبك هو: [1-9][0-9]*\\.", text);
			Assert.Empty(Context<CartViewModel>().CartItems);
			Assert.Empty(SettingsService.CartItems);
		}

		[Fact]
		public void BlogPagesSearchesAndRefreshes()
		{
			Open(0);
			Run("do RefreshCommand");
			var blog = Context<BlogViewModel>();
			Assert.Equal(Enumerable.Range(1, 10), blog.Posts.Select(p => p.Id));
			// Blog pages hold ten posts, and the next page here adds only two.
			Run("do LoadMoreCommand");
			Assert.Equal(12, blog.Posts.Count);

			Run("set SearchText oil");
			Run("do SearchCommand");
			Assert.Equal(new[] { 2, 7, 10 }, blog.Posts.Select(p => p.Id));
			Run("set SearchText");
			Assert.Equal(Enumerable.Range(1, 10), blog.Posts.Select(p => p.Id));
		}

		[Fact]
		public void PostShowsItsPageInTheCurrentThemeAndShares()
		{
			Open(0);
			Run("do GoToPostCommand 1");
			var post = Context<PostViewModel>();
			Assert.Equal("Oils for dry hair", post.Title);
			// The page URL carries the post id and the name of the current theme.
			Assert.Equal("https://shop.example/postforapp/2/?theme=light", ((UrlWebViewSource)post.WebViewSource).Url);
			Assert.Contains("share: Oils for dry hair | Sample Store | Oils for dry hair https://shop.example/b/2", Run("do ShareCommand"));
		}

		[Fact]
		public void AboutButtonsOpenTheSitesInTheExternalBrowser()
		{
			Open(1);
			Assert.StartsWith("== AboutView", Run("do AboutCommand"));
			// Run's text reports each browser launch together with its launch mode.
			Assert.Contains("browser (External): https://developer.example", Run("do DevSiteCommand"));
			Assert.Contains("browser (External): https://shop.example/s/", Run("do OpenSuggestionsCommand"));
		}

		[Fact]
		public void ThemeFollowsTheDeviceOnResume()
		{
			Run("theme dark");
			// A change of device theme swaps Application.Current.Resources for the matching theme
			// type.
			Assert.IsType<DarkTheme>(Application.Current.Resources);
			Run("theme light");
			Assert.IsType<LightTheme>(Application.Current.Resources);
		}

		[Fact]
		public void OpenedNotificationOpensItsPostOrItem()
		{
			Open(1);
			// A notification without post or item data leaves the shop list open.
			Run("notify");
			Assert.IsType<ShopItemsView>(Phone.CurrentPage);

			// Values arrive URL-encoded, and the title is shown decoded.
			Run("notify postId=5 postTitle=Caring%20for%20your%20hands");
			Assert.Equal(("5", "Caring for your hands"), (Context<PostViewModel>().PostId, Context<PostViewModel>().Title));

			Run("notify itemId=7");
			Assert.Equal("Black Seed Oil", Context<ShopItemDetailsViewModel>().ShopItem.Title);
		}

		[Fact]
		public void AppLinkOpensTheRouteOfItsPath()
		{
			Open(1);
			Run("link https://shop.example/itemdetails?itemId=5");
			var details = Context<ShopItemDetailsViewModel>();
			// The details page opens even for an item marked unavailable.
			Assert.Equal(("5", "Herbal Shampoo", false), (details.ItemId, details.ShopItem.Title, details.ShopItem.IsAvailable));
		}
	}
}
