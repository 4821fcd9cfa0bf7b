/*
 * Checks the state the app reaches at start and how the shop list pages. Fixture keeps the start
 * page text and theme resources, so the first test needs no navigation.
 */
using Com.OneSignal;
using Obtaria.Mobile.Themes;
using Obtaria.Mobile.ViewModels;
using System.Linq;
using Xunit;

namespace Obtaria.Mobile.Tests
{
	public class StartTests : AppTests
	{
		public StartTests(AppFixture fixture) : base(fixture)
		{
		}

		[Fact]
		public void StartOpensTheStoreTabWithTheLightThemeAndRegistersForPush()
		{
			Assert.StartsWith("== ShopItemsView: المتجر", Fixture.StartText);
			Assert.Contains("[9] Goat Milk Soap", Fixture.StartText);
			Assert.IsType<LightTheme>(Fixture.StartResources);
			Assert.True(OneSignal.Current.IsRegisteredForPush);
		}

		[Fact]
		public void ShopListPagesTenItemsUntilAShortPageAndShowsSalePrices()
		{
			Open(1);
			Run("do RefreshCommand");
			var shop = Context<ShopItemsViewModel>();
			Assert.Equal(FirstPage, shop.ShopItems.Select(i => i.Id));

			Run("do LoadMoreCommand");
			Run("do LoadMoreCommand");
			Run("do LoadMoreCommand");
			// Pages hold ten items: 10, then 20, then a short page of 2 ends loading. The third
			// call therefore adds nothing, and no id repeats.
			Assert.Equal(22, shop.ShopItems.Count);
			Assert.Equal(22, shop.ShopItems.Select(i => i.Id).Distinct().Count());

			// The formatted price shows the list price first and the sale price after it.
			string argan = shop.ShopItems.Single(i => i.Id == 2).PriceFormattedString.ToString();
			Assert.StartsWith("10,000 د.ع.", argan);
			Assert.Contains("8,000 د.ع.", argan);

			// Refresh drops the loaded pages and hides the empty-list note.
			Run("do RefreshCommand");
			Assert.Equal(FirstPage, shop.ShopItems.Select(i => i.Id));
			Assert.False(shop.IsNoteVisible);
		}
	}
}
