/*
 * Handles the Suspend button built by NotificationHelper.BuildRemindMeLaterIntent. It reads the
 * tag, id and hours from the extras, stores a new remind-me-later time, cancels the shown
 * notification and closes the notification drawer.
 */
using Android.App;
using Android.Content;
using AlraFen.Droid.Helpers;
using AlraFen.Droid.Services;
using AlraFen.Services;
using System;

namespace AlraFen.Droid.BroadcastReceivers
{
	[BroadcastReceiver]
	public class NotificationActionReceiver : BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			var settingsServiceAndroid = new SettingsServiceAndroid();
			settingsServiceAndroid.ConvertOldStuffToNewStuff();
			// Missing extras give 0 for the id and hours and null for the tag.
			var notificationId = intent.GetIntExtra("NotificationId", 0);
			var notificationTag = intent.GetStringExtra("NotificationTag");
			var hoursToPostpone = intent.GetIntExtra("HoursToPostpone", 0);

			AddHoursToNotification(notificationTag, hoursToPostpone);
			var notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;
			// Cancel uses the same tag and id pair that Notify was given when the notification was
			// posted.
			notificationManager.Cancel(notificationTag, notificationId);

			var closeSystemDialogsIntent = new Intent("android.intent.action.CLOSE_SYSTEM_DIALOGS");
			context.SendBroadcast(closeSystemDialogsIntent);
		}

		/// <summary>
		/// The first parameter receives the tag, which is the notification's NameId; e.g. 2 hours
		/// at 14:00 stores a reminder time of 16:00.
		/// </summary>
		private void AddHoursToNotification(string notificationId, int hoursToPostpone)
		{
			NotificationAppService.SetNotificationRemindMeLater(notificationId, DateTime.Now.AddHours(hoursToPostpone));

			NotificationHelper.CreateFormattedToast("Notification Postponed " + hoursToPostpone + " Hours");
		}
	}
}
