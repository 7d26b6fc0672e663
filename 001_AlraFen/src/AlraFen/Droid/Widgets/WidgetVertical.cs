/*
 * Vertical home-screen widget that receives the widget update broadcast and takes its settings
 * from the widgetprovidervertical XML; all of its behavior comes from WidgetBase.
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
    [IntentFilter(new[] { "android.appwidget.action.APPWIDGET_UPDATE" })]
    [MetaData("android.appwidget.provider", Resource = "@xml/widgetprovidervertical")]
    [BroadcastReceiver(Label = "AlraFen Vertical")]
    public class WidgetVertical : WidgetBase
    {
    }
}
