// Stand-in of Android.Views and Android.Widget.TextView (Mono.Android): plain views with ids, a layout
// inflater that reads the app's layout XML (Resources/layout/NAME.xml beside the app), the window's status
// bar colour. Not the real platform.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using StandIn;

namespace Android.Views
{
    [System.Flags]
    public enum GravityFlags { FillHorizontal = 7, Center = 17 }

    public enum TextAlignment { Center = 4 }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public Context Context { get; }
        public int Id { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public int[] Padding { get; private set; }
        public Color? BackgroundColor { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom) => Padding = new[] { left, top, right, bottom };
        public void SetBackgroundColor(Color color) => BackgroundColor = color;

        public T FindViewById<T>(int id) where T : View =>
            Id == id ? this as T : (this as ViewGroup)?.Children.Select(c => c.FindViewById<T>(id)).FirstOrDefault(v => v != null);
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }
        public List<View> Children { get; } = new List<View>();
        public void AddView(View child) => Children.Add(child);

        public class LayoutParams : Java.Lang.Object
        {
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; }
            public int Height { get; }
        }
    }

    public class Window : Java.Lang.Object
    {
        public Color StatusBarColor { get; private set; }
        public void SetStatusBarColor(Color color) => StatusBarColor = color;
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        internal LayoutInflater(Context context) { this.context = context; }

        /// <summary>Builds the views of layout resource `resource` from its XML file: TextView elements become TextViews, the rest view groups.</summary>
        public View Inflate(int resource, ViewGroup root)
        {
            var name = AndroidDevice.ResourceName("Layout", resource);
            var view = Build(XElement.Load(Path.Combine(System.AppContext.BaseDirectory, "Resources", "layout", name + ".xml")));
            // With a root given, Android's inflater attaches the view and returns the root, but
            // this stub attaches the view and returns the inflated view itself.
            root?.AddView(view);
            return view;
        }

        View Build(XElement element)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var view = element.Name.LocalName == "TextView" ? new Android.Widget.TextView(context) : (View)new ViewGroup(context);
            var id = (string)element.Attribute(android + "id");
            if (id != null)
                view.Id = AndroidDevice.ResourceId("Id", id.Substring(id.IndexOf('/') + 1));
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Build(child));
            return view;
        }
    }
}

namespace Android.Widget
{
    using Android.Text.Method;
    using Android.Util;
    using Android.Views;

    public class TextView : View
    {
        public enum BufferType { Normal = 0 }

        public TextView(Context context) : base(context) { }
        public string Text { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public GravityFlags Gravity { get; set; }
        public float TextSize { get; private set; }
        public bool Bold { get; private set; }
        public Color TextColor { get; private set; }
        public IMovementMethod MovementMethod { get; set; }

        /// <summary>The links that Linkify put on the text: the linked text and its address.</summary>
        public List<(string Text, string Url)> Links { get; } = new List<(string, string)>();

        public void SetText(string text, BufferType type) => Text = text;
        /// <summary>
        /// The unit is ignored and the size is stored as given, whereas Android converts it to
        /// pixels, so TextSize gives back the raw number.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;
        /// <summary>
        /// Only whether the style is plain Bold is kept and the typeface is dropped, whereas
        /// Android applies both to the text.
        /// </summary>
        public void SetTypeface(Typeface typeface, TypefaceStyle style) => Bold = style == TypefaceStyle.Bold;
        public void SetTextColor(Color color) => TextColor = color;
    }
}
