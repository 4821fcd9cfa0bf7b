// Stand-in for Xamarin.Forms' Android platform: a renderer is handed its element through
// SetElement, which raises OnElementChanged as the platform does, and keeps the native control set
// for it.
using System;
using Android.Content;

namespace Xamarin.Forms
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute(Type element, Type renderer) : base(element, renderer)
		{
			Element = element;
			Renderer = renderer;
		}

		public Type Element { get; }

		public Type Renderer { get; }
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement OldElement { get; }

		public TElement NewElement { get; }
	}

	public abstract class ViewRenderer<TView, TNativeView> where TView : View where TNativeView : global::Android.Views.View
	{
		protected ViewRenderer(Context context)
		{
		}

		public TView Element { get; private set; }

		public TNativeView Control { get; private set; }

		public void SetElement(TView element)
		{
			var oldElement = Element;
			Element = element;
			OnElementChanged(new ElementChangedEventArgs<TView>(oldElement, element));
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
		{
		}

		/// <summary>
		/// Only stores the control, where Xamarin.Forms' Android renderer also adds it as a child
		/// view and wires it to the element.
		/// </summary>
		protected void SetNativeControl(TNativeView control)
		{
			Control = control;
		}
	}
}
