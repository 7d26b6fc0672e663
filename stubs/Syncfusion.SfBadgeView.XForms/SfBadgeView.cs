// Stand-in for Syncfusion's SfBadgeView and BadgeSetting (Syncfusion.SfBadgeView.XForms): a plain Forms
// Grid showing Content with a Label of BadgeText over it (none while the text is empty). Not the real library.
using Xamarin.Forms;

namespace Syncfusion.XForms.BadgeView
{
    public class SfBadgeView : Grid
    {
        public static readonly BindableProperty BadgeTextProperty = Prop("BadgeText", typeof(string), "");
        public static readonly BindableProperty ContentProperty = Prop("Content", typeof(View), null);
        public static readonly BindableProperty BadgeSettingsProperty = Prop("BadgeSettings", typeof(BadgeSetting), null);

        static BindableProperty Prop(string name, System.Type type, object def) =>
            BindableProperty.Create(name, type, typeof(SfBadgeView), def, propertyChanged: (b, o, n) => ((SfBadgeView)b).Show());

        public string BadgeText { get => (string)GetValue(BadgeTextProperty); set => SetValue(BadgeTextProperty, value); }
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public BadgeSetting BadgeSettings { get => (BadgeSetting)GetValue(BadgeSettingsProperty); set => SetValue(BadgeSettingsProperty, value); }

        void Show()
        {
            Children.Clear();
            if (Content != null)
                Children.Add(Content);
            if (string.IsNullOrEmpty(BadgeText))
                return;
            var settings = BadgeSettings ?? new BadgeSetting();
            var right = settings.BadgePosition == BadgePosition.BottomRight;
            var bottom = settings.BadgePosition != BadgePosition.TopLeft;
            Children.Add(new Label
            {
                Text = BadgeText,
                FontSize = 10,
                TextColor = Color.White,
                BackgroundColor = settings.BadgeType == BadgeType.Warning ? Color.Orange : Color.Gray,
                HorizontalOptions = right ? LayoutOptions.End : LayoutOptions.Start,
                VerticalOptions = bottom ? LayoutOptions.End : LayoutOptions.Start,
                TranslationX = settings.Offset.X,
                TranslationY = settings.Offset.Y
            });
        }
    }

    public class BadgeSetting : BindableObject
    {
        public BadgeType BadgeType { get; set; }
        public Point Offset { get; set; }
        public BadgePosition BadgePosition { get; set; }
    }

    /// <summary>
    /// Only None and Warning here; the real BadgeType has more kinds, and this stub draws every
    /// kind but Warning in gray.
    /// </summary>
    public enum BadgeType { None, Warning }

    /// <summary>
    /// No TopRight here, though the real BadgePosition has it as its default; this stub's default,
    /// TopLeft, puts the badge at the top left.
    /// </summary>
    public enum BadgePosition { TopLeft, BottomLeft, BottomRight }
}

namespace Syncfusion.SfBadgeView.XForms
{
    /// <summary>The code imports this namespace; the badge view itself is in Syncfusion.XForms.BadgeView.</summary>
    public static class BadgeViewNamespace { }
}
