/*
 * Runs at the midnight alarm: it migrates stored settings, recalculates the days-left string,
 * refreshes all widgets and writes a log line, with toasts around the work only when logging is
 * enabled.
 */
using Android.Content;
using Android.Widget;
using AlraFen.Droid.Services;
using AlraFen.Models;
using AlraFen.Services;
using System;

namespace AlraFen.Droid.BroadcastReceivers
{
	[BroadcastReceiver] //Need this so that it will auto Wake Up
	public class AlarmUpdateAtMidnightServiceReceiver : BroadcastReceiver
	{
		private SettingsServiceAndroid _settingsServiceAndroid;
		/// <summary>
		/// Created on first use and then reused by this receiver instance; the migration in
		/// OnReceive uses a separate local instance.
		/// </summary>
		private SettingsServiceAndroid SettingsServiceAndroid => _settingsServiceAndroid ??= new SettingsServiceAndroid();

		public override void OnReceive(Context context, Intent intent)
		{
			var settingsServiceAndroidService = new SettingsServiceAndroid();
			settingsServiceAndroidService.ConvertOldStuffToNewStuff();

			if (AppSettings.EnableLogging)
			{
				Toast.MakeText(context, "EXICUTING  Midnight ALARM!!!!!!!", ToastLength.Long).Show();
			}

			SettingsServiceAndroid.CalcAndSetDaysLeftString();
			var updateWidgetService = new UpdateWidgetServiceAndroid();
			// The returned task is not awaited, so the log line below may be written before the
			// widgets finish updating.
			updateWidgetService.UpdateAllWidgetsAsync();
			AppSettingsService.WriteLog("@@@ Exicuting ALARM @@@ --Midnight-- " + DateTime.Now.ToLongTimeString());
			if (AppSettings.EnableLogging)
			{
				Toast.MakeText(context, "DONE --Midnight-- Received Intent! AlarmUpdateAtMidnightServiceReceiver!!!!!!", ToastLength.Long).Show();
			}
		}

	}
}
