// Stand-in for Plugin.SharedTransitions, which no registry serves: a plain Shell with the
// properties the app sets; no transition is animated.
using Xamarin.Forms;

namespace Plugin.SharedTransitions
{
	public enum BackgroundAnimation
	{
		None,
		Fade,
		Flip,
		SlideFromLeft,
		SlideFromRight,
		SlideFromTop,
		SlideFromBottom
	}

	/// <summary>
	/// A plain Shell: BackgroundAnimation and TransitionDuration are only stored, where the
	/// plugin's shell animates page transitions with them.
	/// </summary>
	public class SharedTransitionShell : Shell
	{
		public static readonly BindableProperty TransitionSelectedGroupProperty =
			BindableProperty.CreateAttached("TransitionSelectedGroup", typeof(string), typeof(SharedTransitionShell), null);

		public BackgroundAnimation BackgroundAnimation { get; set; }

		public long TransitionDuration { get; set; }

		public static string GetTransitionSelectedGroup(BindableObject page) => (string)page.GetValue(TransitionSelectedGroupProperty);

		public static void SetTransitionSelectedGroup(BindableObject page, string value) => page.SetValue(TransitionSelectedGroupProperty, value);
	}

	public static class Transition
	{
		public static readonly BindableProperty NameProperty =
			BindableProperty.CreateAttached("Name", typeof(string), typeof(Transition), null);

		public static readonly BindableProperty GroupProperty =
			BindableProperty.CreateAttached("Group", typeof(string), typeof(Transition), null);

		public static string GetName(BindableObject view) => (string)view.GetValue(NameProperty);

		public static void SetName(BindableObject view, string value) => view.SetValue(NameProperty, value);

		public static string GetGroup(BindableObject view) => (string)view.GetValue(GroupProperty);

		public static void SetGroup(BindableObject view, string value) => view.SetValue(GroupProperty, value);
	}
}
