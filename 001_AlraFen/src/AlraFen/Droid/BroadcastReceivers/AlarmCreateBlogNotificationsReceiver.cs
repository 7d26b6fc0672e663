/*
 * Turns newly found blog posts into stored notifications when its alarm fires. It calls the static
 * NotificationAppService.ConvertNewBlogPostsToNotifications, passing no data from the intent, and
 * then writes a timestamped log line. The toasts before and after the work appear only when
 * AppSettings.EnableLogging is true.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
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
	public class AlarmCreateBlogNotificationsReceiver : BroadcastReceiver
	{

		public override void OnReceive(Context context, Intent intent)
		{
			if (AppSettings.EnableLogging)
			{
				Toast.MakeText(context, "EXICUTING  CreateBlog ALARM!!!!!!!", ToastLength.Long).Show();
			}
			// Nothing from the context or intent is passed, so the conversion works only from the
			// app's stored state.
			NotificationAppService.ConvertNewBlogPostsToNotifications();
			AppSettingsService.WriteLog("@@@ Exicuting ALARM @@@ --CreateBlog-- " + DateTime.Now.ToLongTimeString());
			if (AppSettings.EnableLogging)
			{
				Toast.MakeText(context, "DONE --CreateBlog-- Received Intent! AlarmCreateBlogNotificationsReceiver!!!!!!", ToastLength.Long).Show();
			}
		}
	}
}
