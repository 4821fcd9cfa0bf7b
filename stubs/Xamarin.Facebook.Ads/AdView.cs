// Stand-in for the Audience Network ad service: the banner view keeps what it is given and records
// that its load started; no ad is fetched.
using Android.Content;

namespace Xamarin.Facebook.Ads
{
	public class AdSize
	{
		public static readonly AdSize BannerHeight50 = new AdSize(-1, 50);

		AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; }

		public int Height { get; }

		public override string ToString() => $"{Width}x{Height}";
	}

	public class AdView : Android.Views.View
	{
		public AdView(Context context, string placementId, AdSize adSize) : base(context)
		{
			PlacementId = placementId;
			AdSize = adSize;
		}

		public string PlacementId { get; }

		public AdSize AdSize { get; }

		public bool IsLoadStarted { get; private set; }

		public void LoadAd()
		{
			IsLoadStarted = true;
		}
	}
}
