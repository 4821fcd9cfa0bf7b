// Stand-in for the Android platform classes the banner renderer uses; no Android can be had here.
namespace Android.Content
{
	public class Context
	{
	}
}

namespace Android.Views
{
	public interface IWindowManager
	{
	}

	public class View
	{
		public View(Content.Context context)
		{
		}

		public ViewGroup.LayoutParams LayoutParameters { get; set; }
	}

	public class ViewGroup
	{
		public class LayoutParams
		{
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; }

			public int Height { get; }
		}
	}
}

namespace Android.Widget
{
	public class LinearLayout
	{
		public class LayoutParams : Views.ViewGroup.LayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}
		}
	}
}
