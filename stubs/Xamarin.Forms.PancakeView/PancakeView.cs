// Stand-in for Xamarin.Forms.PancakeView, which no registry serves: a plain ContentView that keeps
// the decoration properties the app sets and draws nothing of them.
namespace Xamarin.Forms.PancakeView
{
	public class PancakeView : ContentView
	{
		public int BackgroundGradientAngle { get; set; }

		public Color BackgroundGradientStartColor { get; set; }

		public Color BackgroundGradientEndColor { get; set; }

		public CornerRadius CornerRadius { get; set; }

		public float Elevation { get; set; }

		public bool HasShadow { get; set; }
	}
}
