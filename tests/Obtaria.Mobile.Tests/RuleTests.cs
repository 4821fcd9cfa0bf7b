/*
 * Checks the business rules behind the flows: checkout validation and the handling of a failed
 * order post, sale-price expiry in cart totals, and clearing the brand when a category is picked.
 */
using Obtaria.Mobile.Models;
using Obtaria.Mobile.Services;
using Obtaria.Mobile.ViewModels;
using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace Obtaria.Mobile.Tests
{
	public class RuleTests : AppTests
	{
		public RuleTests(AppFixture fixture) : base(fixture)
		{
		}

		[Fact]
		public void CheckoutAlertsEveryErrorOnceAndKeepsTheCartWhenThePostFails()
		{
			FillCart((0, 1));
			Run("set Name");
			Run("set Mobile 0770");
			Run("set Address Street 1");
			string text = Run("do CompletePurchaseCommand");
			// An empty name and a four-digit mobile give one alert that joins both errors. A
			// mobile must have 11 digits.
			Assert.Contains("alert: خطأ: يجب ادخال الاسم / رقم الهاتف يجب ان يكون 11 رقم [موافق]", text);

			// After id 999 is added, the order post fails, and both lines stay in the stored cart
			// and in the view.
			SettingsService.AddToCart(new CartItem { Id = 999, Title = "Gone", Price = 1000, Count = 1 });
			Run("do RefreshCommand");
			Run("set Name Ali");
			Run("set Mobile 07701234567");
			text = Run("do CompletePurchaseCommand");
			Assert.Contains("alert: خطأ: نعتذر لكن لم نتمكن من ارسال طلبك. نرجو المحاولة مرة اخرى", text);
			Assert.Equal(new[] { 1, 999 }, SettingsService.CartItems.Select(i => i.Id));
			Assert.Equal(2, Context<CartViewModel>().CartItems.Count);
		}

		[Fact]
		public void CartChargesAnActiveSalePriceAndTheListPriceOfAnExpiredSaleAndTakesOffWhatItCharged()
		{
			FillCart((1, 2), (9, 1));
			var cart = Context<CartViewModel>();
			Assert.Equal(new[] { 2, 11 }, cart.CartItems.Select(i => i.Id));
			// 48,500 is 16,000 for two units of id 2 at the 8,000 sale price, plus 32,500 for id
			// 11.
			Assert.StartsWith("المجموع: 48,500 د.ع.", cart.Total);

			string expire = DateTime.Now.AddMilliseconds(300).ToString("o");
			SettingsService.AddToCart(new CartItem { Id = 30, Price = 2000, TempPrice = 1500, TempPriceExpire = expire, Count = 1 });
			// Sleeping past the 300 ms expiry means id 30 is charged at its 2,000 list price.
			// Removing it and id 11 takes off 2,000 and 32,500, which brings the total back to
			// 16,000.
			Thread.Sleep(400);
			Run("do RefreshCommand");
			Run("do RemoveItemCommand 2");
			Run("do RemoveItemCommand 1");
			Assert.StartsWith("المجموع: 16,000 د.ع.", cart.Total);
		}

		[Fact]
		public void PickingACategoryClearsTheBrand()
		{
			Open(4);
			Run("do GoToBrandCommand 0");
			Run("set CatId 2");
			var shop = Context<ShopItemsViewModel>();
			// Setting a category resets the brand id to "0" and its title to empty, and leaves the
			// same ids as the Oils filter.
			Assert.Equal(("0", ""), (shop.BrandId, shop.BrandTitle));
			Assert.Equal(new[] { 2, 7, 17, 22 }, shop.ShopItems.Select(i => i.Id));
		}
	}
}
