/*
 * Refreshes every widget after migrating stored settings when its alarm fires; because OnReceive
 * is async void, it returns to Android at the first unfinished await, before the refresh
 * completes.
 */
using Android.App;
using Android.Content;
using AlraFen.Droid.Services;

namespace AlraFen.Droid.BroadcastReceivers
{
	[BroadcastReceiver]
	public class UpdateAllWidgetsAlarmReceiver : BroadcastReceiver
	{
		public override async void OnReceive(Context context, Intent intent)
		{
			var settingsServiceAndroid = new SettingsServiceAndroid();
			settingsServiceAndroid.ConvertOldStuffToNewStuff();
			var updateWidgetServiceAndroid = new UpdateWidgetServiceAndroid();
			await updateWidgetServiceAndroid.UpdateAllWidgetsAsync();
		}
	}
}
