// Stand-in of Xamarin.Forms.Platform.Android's renderers: the base classes of the app's custom renderers.
// The device creates an [assembly: ExportRenderer] renderer when it first shows a view of its type.
// Not the real platform.
using System;
using Android.Content;
using Android.Widget;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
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

    interface IShownRenderer
    {
        void SetElement(VisualElement element);
        object NativeView { get; }
    }

    public class ViewRenderer<TView, TNativeView> : global::Android.Views.View, IShownRenderer
        where TView : View where TNativeView : global::Android.Views.View
    {
        public ViewRenderer(Context context) : base(context) { }

        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }
        /// <summary>
        /// Nothing reads AutoPackage in this stub; in Xamarin.Forms it decides whether the native
        /// control is added as a child view.
        /// </summary>
        protected bool AutoPackage { get; set; } = true;
        object IShownRenderer.NativeView => Control;

        void IShownRenderer.SetElement(VisualElement element)
        {
            var old = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(old, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e) { }

        /// <summary>
        /// Only stores the control, without adding it to the view tree as Xamarin.Forms does.
        /// </summary>
        protected void SetNativeControl(TNativeView control) => Control = control;
    }

    public class ViewRenderer : ViewRenderer<View, global::Android.Views.View>
    {
        public ViewRenderer(Context context) : base(context) { }
    }

    public class LabelRenderer : ViewRenderer<Label, TextView>
    {
        public LabelRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
                SetNativeControl(new TextView(Context));
            Control.Text = e.NewElement?.Text;
            if (e.NewElement != null)
                e.NewElement.PropertyChanged += (s, a) => { if (a.PropertyName == Label.TextProperty.PropertyName) Control.Text = Element.Text; };
        }
    }
}
