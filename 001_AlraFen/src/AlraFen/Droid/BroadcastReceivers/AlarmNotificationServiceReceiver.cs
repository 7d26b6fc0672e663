/*
 * Fires on the notification alarm: after migrating stored settings through
 * ConvertOldStuffToNewStuff, it logs the run, asks NotificationAppService for a due notification
 * and any blog-post notification, and posts each non-null one through NotificationHelper. The two
 * results are handled independently, so one alarm can post none, one or both.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using AlraFen.Droid.Helpers;
using AlraFen.Droid.Services;
using AlraFen.Interfaces;
using AlraFen.Models;
using AlraFen.Notifications;
using AlraFen.Services;
using Task = System.Threading.Tasks.Task;
using AlraFen.Notifications.DWorldNotifications.BlogNews;

namespace AlraFen.Droid.BroadcastReceivers
{
	[BroadcastReceiver] //Need this so that it will auto Wake Up
	public class AlarmNotificationServiceReceiver : BroadcastReceiver
	{

		public override void OnReceive(Context context, Intent intent)
		{
			var settingsServiceAndroidService = new SettingsServiceAndroid();
			settingsServiceAndroidService.ConvertOldStuffToNewStuff();

			AppSettingsService.WriteLog("@@@ Exicuting ALARM @@@ --Midnight-- " + DateTime.Now.ToLongTimeString());

			// The blog-post result comes back through the out parameter; either value may be null.
			INotification notification = new NotificationAppService().CheckForNotifications(out var blogPostsToMakeNotifications);

			if (notification != null)
			{
				NotificationHelper.BuildAndSendNotification(notification);
			}
			if (blogPostsToMakeNotifications != null)
			{
				NotificationHelper.BuildAndSendNotification(blogPostsToMakeNotifications);
			}

			if (AppSettings.EnableLogging)
			{
				Toast.MakeText(context, "--Notification-- Received Intent! AlarmNotificationServiceReceiver!!!!!!", ToastLength.Long).Show();
			}
		}
	}
}
