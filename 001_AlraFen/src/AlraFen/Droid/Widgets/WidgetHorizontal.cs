/*
 * Horizontal home-screen widget that receives the widget update broadcast and takes its settings
 * from the widgetproviderhorizontal XML; all of its behavior comes from WidgetBase.
 */
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

namespace AlraFen.Droid.Widgets
{
    [BroadcastReceiver(Label = "AlraFen Horizontal")]
    [IntentFilter(new[] { "android.appwidget.action.APPWIDGET_UPDATE" })]
    [MetaData("android.appwidget.provider", Resource = "@xml/widgetproviderhorizontal")]
    public class WidgetHorizontal : WidgetBase
    {
    }
}
