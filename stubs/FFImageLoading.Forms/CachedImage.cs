// Stand-in for FFImageLoading.Forms, which no registry serves: a plain Xamarin.Forms Image that
// keeps the caching and fading properties the app sets; it caches nothing itself.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
	public enum CacheType
	{
		Memory,
		Disk,
		All
	}

	public class CachedImage : Image
	{
		public CacheType CacheType { get; set; }

		public bool FadeAnimationEnabled { get; set; }

		public bool FadeAnimationForCachedImages { get; set; }

		public ImageSource LoadingPlaceholder { get; set; }
	}
}
