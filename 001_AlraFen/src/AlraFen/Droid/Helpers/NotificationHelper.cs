/*
 * Builds and posts Android notifications for the app's notification models and blog posts, and
 * exposes these static routines through instance wrappers registered as a Xamarin.Forms
 * dependency. Each post uses the model's NameId as channel id, channel name and Notify tag, and
 * uses its type enum value as the numeric id. The same tag-and-id pair travels in the content
 * intent and in the Suspend broadcast, and NotificationActionReceiver passes it to Cancel. After
 * posting, the helper marks the notification delivered in NotificationAppService, starts App
 * Center and tracks an analytics event. Alarm scheduling and resetting of delivered flags are
 * routed through here too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using AndroidX.Core.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AlraFen.Droid.BroadcastReceivers;
using AlraFen.Droid.Services;
using AlraFen.Enums;
using AlraFen.Interfaces;
using AlraFen.Models;
using AlraFen.Notifications;
using AlraFen.Services;
using AlraFen.Notifications.DWorldNotifications.BlogNews;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Application = Android.App.Application;

[assembly: Xamarin.Forms.Dependency(typeof(AlraFen.Droid.Helpers.NotificationHelper))]
namespace AlraFen.Droid.Helpers
{
	/// <summary>
	/// None of the shown members use the activity base class; the instance methods near the end
	/// only forward to the statics so DependencyService callers can reach them through
	/// INotificationHelper.
	/// </summary>
	public class NotificationHelper : Xamarin.Forms.Platform.Android.FormsAppCompatActivity, INotificationHelper
	{

		/// <summary>
		/// Schedules the same four alarms that BootCompleteReceiver sets after a reboot.
		/// </summary>
		public static void SetNotificationAndDaysLeftAlarms()
		{
			var alarmServiceAndroid = new AlarmServiceAndroid();
			alarmServiceAndroid.SetAlarmRecalcAndSetDaysLeftStringAtMidnight();
			alarmServiceAndroid.SetNotificationsAlarm();
			alarmServiceAndroid.SetSlideshowAlarm();
			alarmServiceAndroid.SetAlarmCreateBlogNotifications();
		}

		/// <summary>
		/// Posts a notification by NameId right away, ignoring its delivered and remind-me-later
		/// state. With no match, FirstOrDefault returns null, and BuildAndSendNotification then
		/// throws a NullReferenceException on its first NameId access.
		/// </summary>
		public static void DebugBuildAndSendNotification(string nameId)
		{
			var notificationList = NotificationAppService.GetNotificationList();
				var notification = notificationList.Where(n => n.NameId == nameId).FirstOrDefault();
				BuildAndSendNotification(notification);
		}

		/// <summary>
		/// Posts a text notification with Suspend 2 Hours and More Info actions; NameId serves as
		/// the builder channel id, the channel id and name, the Notify tag and part of each intent
		/// category.
		/// </summary>
		public static void BuildAndSendNotification(INotification notification)
		{
			// start building the notification
			var builder = new NotificationCompat.Builder(Application.Context, notification.NameId);

			// add inital builder parts
			builder.SetSmallIcon(Resource.Drawable.micon);
			// Auto-cancel removes the notification once its content is tapped.
			builder.SetAutoCancel(true);

			// add the content Information
			var styledNotification = new NotificationCompat.BigTextStyle();
			// The description is set only through BigTextStyle, not as content text, so it appears
			// in the expanded view.
			builder.SetContentTitle(notification.MessageTitle);
			styledNotification.BigText(notification.MessageDescription);
			builder.SetStyle(styledNotification);

			builder.SetVisibility(NotificationCompat.VisibilityPublic);
			builder.SetCategory(NotificationCompat.CategoryMessage);

			// grab the notification manager form android
			NotificationManager notificationManager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;

			// The notification type's enum value is the notification id and the pending-intent
			// request code; the tag keeps two notifications of the same type apart.
			var notificationId = (int)notification.NotificationType;

			// add a push action, to show more info on push tap
			var moreInfoIntent = new Intent(Application.Context, typeof(MainActivity));
			// These extras use the same tag and id keys that NotificationActionReceiver reads from
			// the Suspend intent.
			moreInfoIntent.PutExtra("renderNotificationName", notification.NameId);
			moreInfoIntent.PutExtra("NotificationTag", notification.NameId);
			// The category makes the intent distinct for each notification of the same type.
			moreInfoIntent.AddCategory(notification.NameId + "|" + notificationId);
			moreInfoIntent.PutExtra("NotificationId", notificationId);

			Android.App.TaskStackBuilder stackBuilder = Android.App.TaskStackBuilder.Create(Application.Context);
			stackBuilder.AddParentStack(Java.Lang.Class.FromType(typeof(MainActivity)));
			stackBuilder.AddNextIntent(moreInfoIntent);
			// OneShot lets this PendingIntent be sent only once, and the More Info action below
			// reuses this same instance, so a tap on either one uses it up.
			var viewPendingIntent = stackBuilder.GetPendingIntent(notificationId, PendingIntentFlags.OneShot);

			builder.SetContentIntent(viewPendingIntent);

			builder.SetColor((int)Android.Graphics.Color.Blue);

			// add quick actions on notification
			var remindMeLaterAction = new NotificationCompat.Action.Builder(Resource.Drawable.micon, "Suspend 2 Hours", BuildRemindMeLaterIntent(notification.NameId, notificationId, 2)).Build();
			var moreInfoAction = new NotificationCompat.Action.Builder(Resource.Drawable.micon, "More Info", viewPendingIntent).Build();

			// Add any notification actions
			builder.AddAction(remindMeLaterAction);
			// Actions show in the order added: Suspend first, then More Info.
			builder.AddAction(moreInfoAction);

			builder.SetChannelId(notification.NameId);

			// build and send the notification off to the notification manager
			var thisBuiltNotification = builder.Build();
			thisBuiltNotification.Defaults |= NotificationDefaults.All;

			// Channels exist only from API 26. Creating a channel whose id already exists keeps
			// the user's settings for it, so this runs on every post without resetting them.
			if ((int)Android.OS.Build.VERSION.SdkInt >= 26)
			{
				var notificationChannel = new NotificationChannel(notification.NameId, notification.NameId,
					NotificationImportance.High);

				notificationManager.CreateNotificationChannel(notificationChannel);
			}
			// Posting again with the same tag and id replaces the earlier notification instead of
			// adding a second one.
			notificationManager.Notify(notification.NameId, notificationId, thisBuiltNotification);
			// The delivered flag is stored by NameId; ResetNotifications and
			// DebugResetAllNotifications set it back to false.
			NotificationAppService.SetNotificationDelivered(notification.NameId, true);
			notification.NotificationRemindMeLater = null;

			// App Center is started on every post before the event is tracked, with both platform
			// secrets read from AppSettings.
			AppCenter.Start("android=" + AppSettings.AppCenterSecretAndroid + ";ios=" + AppSettings.AppCenterSecretIos, typeof(Analytics), typeof(Crashes));

			Dictionary<string, string> Properties = new Dictionary<string, string>
			{
				{ "Notification Sent", notification.NameId } // Add custom properties to track in analytics
			};
			Analytics.TrackEvent("Notifications", Properties);
		}

		/// <summary>
		/// Blog-post variant: it shows the post image with BigPictureStyle when image bytes exist,
		/// and otherwise the description as big text. It offers only More Info, and after posting
		/// it removes the entry through RemoveBlogPostNotification.
		/// </summary>
		public static void BuildAndSendNotification(BlogPostNotificationModel blogNotification)
		{
			// start building the notification
			var builder = new NotificationCompat.Builder(Application.Context, blogNotification.NameId);

			// add inital builder parts
			builder.SetSmallIcon(Resource.Drawable.micon);
			builder.SetAutoCancel(true);

			// add the content Information
			builder.SetContentTitle(blogNotification.MessageTitle);

			// With a picture, the description becomes the summary line under it; DecodeByteArray
			// returns null for bytes it cannot decode as an image.
			if (blogNotification.PostImageByteArray != null)
			{
				var image = BitmapFactory.DecodeByteArray(blogNotification.PostImageByteArray, 0, blogNotification.PostImageByteArray.Length);
				var styledBlogNotification = new NotificationCompat.BigPictureStyle();
				styledBlogNotification.SetBigContentTitle(blogNotification.MessageTitle);
				styledBlogNotification.SetSummaryText(blogNotification.MessageDescription);
				styledBlogNotification.BigPicture(image);

				builder.SetStyle(styledBlogNotification);
			}
			else
			{
				var styledBlogNotification = new NotificationCompat.BigTextStyle();
				styledBlogNotification.BigText(blogNotification.MessageDescription);
				builder.SetStyle(styledBlogNotification);
			}


			builder.SetVisibility(NotificationCompat.VisibilityPublic);
			builder.SetCategory(NotificationCompat.CategoryMessage);

			// grab the notification manager form android
			NotificationManager notificationManager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;

			// All blog posts share this type value, so the NameId tag is what lets several posts
			// be shown at once instead of replacing each other.
			var notificationId = (int)blogNotification.NotificationType;

			// add a push action, to show more info on push tap
			var moreInfoIntent = new Intent(Application.Context, typeof(MainActivity));
			moreInfoIntent.PutExtra("renderNotificationName", blogNotification.NameId);
			moreInfoIntent.PutExtra("NotificationTag", blogNotification.NameId);
			// The category makes the intent distinct for each blog post, since extras alone do
			// not make PendingIntents differ.
			moreInfoIntent.AddCategory(blogNotification.NameId + "|" + notificationId);
			moreInfoIntent.PutExtra("NotificationId", notificationId);

			Android.App.TaskStackBuilder stackBuilder = Android.App.TaskStackBuilder.Create(Application.Context);
			stackBuilder.AddParentStack(Java.Lang.Class.FromType(typeof(MainActivity)));
			stackBuilder.AddNextIntent(moreInfoIntent);
			var viewPendingIntent = stackBuilder.GetPendingIntent(notificationId, PendingIntentFlags.OneShot);

			builder.SetContentIntent(viewPendingIntent);

			builder.SetColor((int)Android.Graphics.Color.Blue);

			// add quick actions on notification
			var moreInfoAction = new NotificationCompat.Action.Builder(Resource.Drawable.micon, "More Info", viewPendingIntent).Build();

			// Add any notification actions
			builder.AddAction(moreInfoAction);

			builder.SetChannelId(blogNotification.NameId);

			// build and send the notification off to the notification manager
			var thisBuiltNotification = builder.Build();
			thisBuiltNotification.Defaults |= NotificationDefaults.All;

			if ((int)Android.OS.Build.VERSION.SdkInt >= 26)
			{
				var notificationChannel = new NotificationChannel(blogNotification.NameId, blogNotification.NameId,
					NotificationImportance.High);

				notificationManager.CreateNotificationChannel(notificationChannel);
			}
			notificationManager.Notify(blogNotification.NameId, notificationId, thisBuiltNotification);
			NotificationAppService.SetNotificationDelivered(blogNotification.NameId, true);
			NotificationAppService.RemoveBlogPostNotification(blogNotification.NameId);

			AppCenter.Start("android=" + AppSettings.AppCenterSecretAndroid + ";ios=" + AppSettings.AppCenterSecretIos, typeof(Analytics), typeof(Crashes));

			Dictionary<string, string> Properties = new Dictionary<string, string>
			{
				{ "Notification Sent", blogNotification.NameId } // Add custom properties to track in analytics
			};
			Analytics.TrackEvent("Notifications", Properties);
		}

		/// <summary>
		/// Builds the broadcast PendingIntent that NotificationActionReceiver handles. Each call
		/// uses request code 1, so the category is what makes each intent distinct.
		/// </summary>
		public static PendingIntent BuildRemindMeLaterIntent(string notificationNameId, int notificationId, int hoursToPostpone)
		{
			Intent intent = new Intent(Application.Context, typeof(NotificationActionReceiver));
			intent.PutExtra("NotificationTag", notificationNameId);
			intent.PutExtra("NotificationId", notificationId);
			intent.PutExtra("HoursToPostpone", hoursToPostpone);
			// E.g. NameId x, type value 3 and 2 hours give the category x|3|2, so each
			// notification and postpone length gets its own PendingIntent.
			intent.AddCategory(notificationNameId + "|" + notificationId + "|" + hoursToPostpone);
			return PendingIntent.GetBroadcast(Application.Context, 1, intent, PendingIntentFlags.OneShot);
		}

		/// <summary>
		/// Inflates the custom ToastLayout, styles its text view bold and white on the theme card
		/// colour, and shows it as a long toast. Color.ParseColor throws if
		/// AppliedThemeCardHexNumber is not a colour string it accepts, such as #RRGGBB.
		/// </summary>
		public static void CreateFormattedToast(string toastMessage)
		{
			View view = ((LayoutInflater)Application.Context.GetSystemService("layout_inflater")).Inflate(Resource.Layout.ToastLayout, null);
			var text = view.FindViewById<TextView>(Resource.Id.text);
			text.SetText(toastMessage, TextView.BufferType.Normal);
			text.TextAlignment = TextAlignment.Center;
			text.Gravity = GravityFlags.Center;
			text.SetTextSize(Android.Util.ComplexUnitType.Dip, 18);
			text.SetTypeface(null, TypefaceStyle.Bold);
			text.SetTextColor(Android.Graphics.Color.White);
			text.SetBackgroundColor(Color.ParseColor(AlraFen.Models.AppSettings.AppliedThemeCardHexNumber));
			var toast = new Toast(Application.Context)
			{
				Duration = ToastLength.Long,
				View = view
			};
			// Center with FillHorizontal centres the toast and stretches it across the screen
			// width.
			toast.SetGravity(GravityFlags.Center | GravityFlags.FillHorizontal, 0, 0);
			toast.Show();
		}

		/// <summary>
		/// Clears delivered and remind-me-later state for every notification except the Countdown,
		/// CreateBlogPostNotifications and BlogPost types, which keep their stored state. It is
		/// async void but has no await, so it runs to completion before returning.
		/// </summary>
		public static async void ResetNotifications()
		{
			var notificationList = NotificationAppService.GetNotificationList();
			foreach (var notification in notificationList.Where(n => n.NotificationType != NotificationTypeEnum.Countdown && n.NotificationType != NotificationTypeEnum.CreateBlogPostNotifications && n.NotificationType != NotificationTypeEnum.BlogPost))
			{
				NotificationAppService.SetNotificationDelivered(notification.NameId, false);
				NotificationAppService.SetNotificationRemindMeLater(notification.NameId, null);
			}
		}

		/// <summary>
		/// Same as ResetNotifications but without any type exclusions.
		/// </summary>
		public static void DebugResetAllNotifications()
		{
			var notificationList = NotificationAppService.GetNotificationList();
			foreach (var notification in notificationList)
			{
				NotificationAppService.SetNotificationDelivered(notification.NameId, false);
				NotificationAppService.SetNotificationRemindMeLater(notification.NameId, null);
			}
		}



		public void SetNotificationAndDaysLeftAlarmsDependency()
		{
			SetNotificationAndDaysLeftAlarms();
		}

		public void DebugBuildAndSendNotificationDependency(string nameId)
		{
			DebugBuildAndSendNotification(nameId);
		}

		/// <summary>
		/// The cast to INotification throws InvalidCastException if the passed object does not
		/// implement it.
		/// </summary>
		public void BuildAndSendNotificationDependency(Notifications.NotificationBase nameId)
		{
			BuildAndSendNotification((INotification)nameId);
		}

		public void BuildAndSendNotificationDependency(BlogPostNotificationModel nameId)
		{
			BuildAndSendNotification(nameId);
		}

		public void CreateFormattedToastDependency(string toastMessage)
		{
			CreateFormattedToast(toastMessage);
		}

		/// <summary>
		/// Does nothing on Android; this member and the iOS-named members below exist only to
		/// complete the interface.
		/// </summary>
		public void RemoveAllPendingNotificationRequestsDependency()
		{
			return;
		}

		public void DebugResetAllNotificationsDependency()
		{
			DebugResetAllNotifications();
		}

		public void ResetNotificationsDependency()
		{
			ResetNotifications();
		}

		public void IOSGetPendingNotificationRequestsAsyncDependency()
		{
			return;
		}

		public void IOSRemovePendingAndDeliveredNotificationRequestsDependency(string notificationId)
		{
			return;
		}

		public void IOSRemovePendingAndDeliveredNotificationRequestsDependency(string[] notificationIds)
		{
			return;
		}

		public void IOSRemoveAllPendingNotificationRequestsDependency()
		{
			return;
		}

		public void GetNotificationPermissionsDependency()
		{
			return;
		}

		/// <summary>
		/// Always true on Android; no permission state is checked.
		/// </summary>
		public bool IOSNotificationPermissionsIsGrantedDependency()
		{
			return true;
		}
	}
}
