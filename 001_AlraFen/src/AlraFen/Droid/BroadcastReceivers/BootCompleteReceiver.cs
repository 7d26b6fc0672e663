/*
 * Restores scheduled work after a reboot, since Android clears alarms when the device restarts: on
 * BOOT_COMPLETED it migrates settings, sets the four app alarms again and starts a widget refresh.
 */
using Android.App;
using Android.Content;
using AlraFen.Droid.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace AlraFen.Droid.BroadcastReceivers
{
	[BroadcastReceiver(Enabled = true)]
	[IntentFilter(new[] { "android.intent.action.BOOT_COMPLETED" })]
	public class BootCompleteReceiver : BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			var settingsServiceAndroidService = new SettingsServiceAndroid();
			settingsServiceAndroidService.ConvertOldStuffToNewStuff();

			var alarmServiceAndroid = new AlarmServiceAndroid();
			alarmServiceAndroid.SetNotificationsAlarm();
			alarmServiceAndroid.SetAlarmRecalcAndSetDaysLeftStringAtMidnight();
			alarmServiceAndroid.SetSlideshowAlarm();
			alarmServiceAndroid.SetAlarmCreateBlogNotifications();
			var updateWidgetServiceAndroid = new UpdateWidgetServiceAndroid();
			// The refresh runs on a background task that posts the async update to the main
			// thread, so OnReceive returns without waiting for it.
			Task task = new Task(() =>
			{
				MainThread.BeginInvokeOnMainThread(async () =>
				{
					await updateWidgetServiceAndroid.UpdateAllWidgetsAsync();
				});
			});
			task.Start();
		}
	}
}
