// Stand-in for Syncfusion's SfShimmer and ShimmerView (Syncfusion.Core.XForms): a plain Forms Grid that
// shows CustomView while IsActive and Content when not. Not the real library.
using Xamarin.Forms;

namespace Syncfusion.XForms.Shimmer
{
    public class SfShimmer : Grid
    {
        public static readonly BindableProperty IsActiveProperty = Prop("IsActive", typeof(bool), true);
        /// <summary>
        /// Changing AnimationDuration here only rebuilds the children and no shimmer animation
        /// runs, unlike the real control, which animates its placeholder.
        /// </summary>
        public static readonly BindableProperty AnimationDurationProperty = Prop("AnimationDuration", typeof(double), 1000d);
        public static readonly BindableProperty ContentProperty = Prop("Content", typeof(View), null);
        public static readonly BindableProperty CustomViewProperty = Prop("CustomView", typeof(View), null);

        static BindableProperty Prop(string name, System.Type type, object def) =>
            BindableProperty.Create(name, type, typeof(SfShimmer), def, propertyChanged: (b, o, n) => ((SfShimmer)b).Show());

        public bool IsActive { get => (bool)GetValue(IsActiveProperty); set => SetValue(IsActiveProperty, value); }
        public double AnimationDuration { get => (double)GetValue(AnimationDurationProperty); set => SetValue(AnimationDurationProperty, value); }
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public View CustomView { get => (View)GetValue(CustomViewProperty); set => SetValue(CustomViewProperty, value); }

        void Show()
        {
            Children.Clear();
            var shown = IsActive ? CustomView : Content;
            if (shown != null)
                Children.Add(shown);
        }
    }

    /// <summary>A grey placeholder bar inside a shimmer's CustomView.</summary>
    public class ShimmerView : BoxView
    {
        public ShimmerView() { Color = Color.LightGray; }
    }
}
