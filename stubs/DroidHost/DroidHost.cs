// Stand-in for the Android platform's part in showing a MyAdView: it takes the renderer that the
// renderers' assembly exports for MyAdView, creates it, hands it the element and prints the
// native control it set.
using Android.Content;
using Obtaria.Mobile.Controls;
using System;
using System.Linq;
using Xamarin.Facebook.Ads;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace DroidHost
{
	public static class Droid
	{
		/// <summary>
		/// The renderer registered for MyAdView, created and handed a new MyAdView.
		/// </summary>
		public static ViewRenderer<MyAdView, AdView> Render()
		{
			var export = typeof(Obtaria.Mobile.Droid.Renderers.FBAdBannerRenderer).Assembly
				.GetCustomAttributes(typeof(ExportRendererAttribute), false).Cast<ExportRendererAttribute>()
				.Single(attribute => attribute.Element == typeof(MyAdView));
			var renderer = (ViewRenderer<MyAdView, AdView>)Activator.CreateInstance(export.Renderer, new Context());
			renderer.SetElement(new MyAdView());
			return renderer;
		}

		public static void Main()
		{
			var ad = Render().Control;
			Console.WriteLine($"placement: {ad.PlacementId}, size: {ad.AdSize}, width: {ad.LayoutParameters.Width}, height: {ad.LayoutParameters.Height}, load started: {ad.IsLoadStarted}");
		}
	}
}
