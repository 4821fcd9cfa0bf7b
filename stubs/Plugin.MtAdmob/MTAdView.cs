// Stand-in for Plugin.MtAdmob, an ad service that no registry serves: a plain view that keeps its
// ad unit id and shows no ad.
using Xamarin.Forms;

namespace MarcTron.Plugin.Controls
{
	public class MTAdView : View
	{
		public static readonly BindableProperty AdsIdProperty =
			BindableProperty.Create(nameof(AdsId), typeof(string), typeof(MTAdView), null);

		public string AdsId
		{
			get => (string)GetValue(AdsIdProperty);
			set => SetValue(AdsIdProperty, value);
		}
	}
}
