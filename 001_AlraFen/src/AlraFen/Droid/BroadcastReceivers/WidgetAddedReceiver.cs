/*
 * Shows a themed confirmation toast when this broadcast arrives, without reading the intent or
 * doing any other work.
 */
using Android.App;
using Android.Content;
using AlraFen.Droid.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlraFen.Droid.BroadcastReceivers
{
	[BroadcastReceiver]
	public class WidgetAddedReceiver : BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			NotificationHelper.CreateFormattedToast("The widget has been added to your home page");
		}
	}
}
