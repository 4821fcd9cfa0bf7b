/*
 * Renders the banner on the Android host and checks its native ad view: placement, banner size,
 * wrap-content layout and started loading. It also checks that setting a second element reuses the
 * same view.
 */
using static DroidHost.Droid;
using Obtaria.Mobile.Controls;
using Xamarin.Facebook.Ads;
using Xunit;
using static Android.Views.ViewGroup.LayoutParams;

namespace Obtaria.Mobile.Tests
{
	public class RendererTests
	{
		[Fact]
		public void BannerRendererSetsOneLoadingAdViewForItsPlacement()
		{
			var renderer = Render();
			var ad = renderer.Control;

			Assert.Equal("YOUR_PLACEMENT_ID", ad.PlacementId);
			Assert.Same(AdSize.BannerHeight50, ad.AdSize);
			Assert.Equal(WrapContent, ad.LayoutParameters.Width);
			Assert.Equal(WrapContent, ad.LayoutParameters.Height);
			Assert.True(ad.IsLoadStarted);

			renderer.SetElement(new MyAdView());
			Assert.Same(ad, renderer.Control);
		}
	}
}
