// Stand-in of Android.Widget, Android.Appwidget, Android.Text (Linkify, link movement) and Android.Util
// (Mono.Android): toasts shown on the device screen, home-screen widgets and their RemoteViews as the
// device's launcher keeps them, adapters. Not the real platform.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using StandIn;

namespace Android.Util
{
    public enum ComplexUnitType { Dip = 1 }
}

namespace Android.Text.Method
{
    public interface IMovementMethod { }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}

namespace Android.Text.Util
{
    using Android.Widget;
    using Java.Lang;
    using Java.Util.Regex;

    public static class Linkify
    {
        public interface IMatchFilter
        {
            bool AcceptMatch(ICharSequence s, int start, int end);
        }

        public interface ITransformFilter
        {
            string TransformUrl(Matcher match, string url);
        }

        /// <summary>Links each match of the pattern in the text that the match filter accepts, to the address the transform filter gives.</summary>
        public static bool AddLinks(TextView text, Pattern pattern, string scheme, IMatchFilter matchFilter, ITransformFilter transformFilter)
        {
            var added = false;
            foreach (System.Text.RegularExpressions.Match m in pattern.Regex.Matches(text.Text ?? ""))
            {
                if (matchFilter != null && !matchFilter.AcceptMatch(new Java.Lang.String(text.Text), m.Index, m.Index + m.Length))
                    continue;
                var url = transformFilter != null ? transformFilter.TransformUrl(new Matcher(m), m.Value) : m.Value;
                // The scheme is always put in front, whereas Android's Linkify leaves an address
                // that already starts with the scheme as it is.
                text.Links.Add((m.Value, scheme + url));
                added = true;
            }
            return added;
        }
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        string text;

        public Toast(Context context) { }
        public ToastLength Duration { get; set; }
        public View View { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) =>
            new Toast(context) { text = text, Duration = duration };

        /// <summary>
        /// Does nothing here, whereas Android places the toast by this gravity and these offsets.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }

        /// <summary>Shows the toast's text (or the texts of its view) on the device screen.</summary>
        public void Show() => Phone.Show("toast: " + (text ?? string.Join(" ", Texts(View))));

        static IEnumerable<string> Texts(View view) =>
            view is TextView t ? new[] { t.Text } : (view as ViewGroup)?.Children.SelectMany(Texts) ?? Enumerable.Empty<string>();
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public class AbsListView : ViewGroup
    {
        public AbsListView(Context context) : base(context) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    /// <summary>A widget's contents: what each view (by id) was set to, in order.</summary>
    public class RemoteViews : Java.Lang.Object
    {
        internal readonly int Layout;
        internal readonly List<(int ViewId, string What, object Value)> Actions = new List<(int, string, object)>();

        public RemoteViews(string packageName, int layoutId) { Layout = layoutId; }

        public void SetTextViewText(int viewId, string text) => Actions.Add((viewId, "text", text));
        public void SetImageViewBitmap(int viewId, Android.Graphics.Bitmap bitmap) => Actions.Add((viewId, "bitmap", bitmap));
        public void SetInt(int viewId, string methodName, int value) => Actions.Add((viewId, methodName, value));
        public void SetOnClickPendingIntent(int viewId, Android.App.PendingIntent pendingIntent) => Actions.Add((viewId, "click", pendingIntent));
    }
}

namespace Android.Appwidget
{
    using Android.Widget;

    public class AppWidgetManager : Java.Lang.Object
    {
        public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";
        public const string ActionAppwidgetEnabled = "android.appwidget.action.APPWIDGET_ENABLED";
        public const string ActionAppwidgetOptionsChanged = "android.appwidget.action.APPWIDGET_OPTIONS_CHANGED";
        public const string ExtraAppwidgetIds = "appWidgetIds";
        public const string ExtraAppwidgetId = "appWidgetId";
        public const string ExtraAppwidgetOptions = "appWidgetOptions";

        static readonly AppWidgetManager instance = new AppWidgetManager();

        public static AppWidgetManager GetInstance(Context context) => instance;

        /// <summary>The ids of the placed widgets of this provider.</summary>
        public int[] GetAppWidgetIds(ComponentName provider)
        {
            lock (AndroidDevice.WidgetsPlaced)
                return AndroidDevice.WidgetsPlaced.Where(w => w.Value.Provider.FullName == provider.ClassName).Select(w => w.Key).ToArray();
        }

        public void UpdateAppWidget(int appWidgetId, RemoteViews views)
        {
            lock (AndroidDevice.WidgetsPlaced)
                if (AndroidDevice.WidgetsPlaced.TryGetValue(appWidgetId, out var widget))
                    widget.Views = views;
        }

        /// <summary>The device's launcher can pin widgets.</summary>
        public bool IsRequestPinAppWidgetSupported => true;

        /// <summary>The launcher places the widget (the user accepts) and sends the success callback.</summary>
        public bool RequestPinAppWidget(ComponentName provider, Bundle extras, Android.App.PendingIntent successCallback)
        {
            var type = AndroidDevice.AppTypes.FirstOrDefault(t => t.FullName == provider.ClassName);
            if (type == null)
                return false;
            // The widget is placed and the callback is sent at once, whereas on Android this call
            // only asks the launcher, which places the widget later if the user accepts.
            AndroidDevice.PlaceWidget(type);
            successCallback?.Send();
            return true;
        }
    }

    /// <summary>A widget provider: the broadcasts the launcher sends are handed to the matching method.</summary>
    public class AppWidgetProvider : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            var manager = AppWidgetManager.GetInstance(context);
            // Only these three actions are handled, whereas Android's provider also hands deleted,
            // disabled and restored broadcasts to their own methods.
            switch (intent.Action)
            {
                case AppWidgetManager.ActionAppwidgetUpdate:
                    // Android calls OnUpdate only for a non-empty id list, whereas here an empty
                    // array still reaches OnUpdate.
                    if (intent.Get(AppWidgetManager.ExtraAppwidgetIds) is int[] ids)
                        OnUpdate(context, manager, ids);
                    break;
                case AppWidgetManager.ActionAppwidgetEnabled:
                    OnEnabled(context);
                    break;
                case AppWidgetManager.ActionAppwidgetOptionsChanged:
                    OnAppWidgetOptionsChanged(context, manager, intent.GetIntExtra(AppWidgetManager.ExtraAppwidgetId, 0), intent.Get(AppWidgetManager.ExtraAppwidgetOptions) as Bundle);
                    break;
            }
        }

        public virtual void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds) { }
        public virtual void OnEnabled(Context context) { }
        public virtual void OnAppWidgetOptionsChanged(Context context, AppWidgetManager appWidgetManager, int appWidgetId, Bundle newOptions) { }
    }
}
