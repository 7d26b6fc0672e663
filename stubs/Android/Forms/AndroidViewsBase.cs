// Stand-in of the Android views (Mono.Android) that the renderer stand-ins build on: only what the
// Forms part needs until the Android part brings the full ones. Not the real platform.
using Android.Content;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public Context Context { get; }
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        public TextView(Context context) : base(context) { }
        public string Text { get; set; }
    }
}
