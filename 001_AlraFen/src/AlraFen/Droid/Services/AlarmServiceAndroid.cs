/*
 * Schedules the app's repeating background broadcasts with AlarmManager, each aimed at its own
 * receiver. These are a daily midnight recalculation, a half-hourly notifications check from 12:15
 * AM, a daily 3 PM blog-notification job, and a slideshow alarm whose interval comes from
 * settings. Each method first asks for its PendingIntent with NoCreate, and a non-null answer
 * means an alarm is already registered, so the method only logs. Only the slideshow method can
 * reschedule or cancel, driven by SlideshowEnabled and SelectedSlideshowIntervalChanged. The
 * methods use only the application context and never this instance's own activity state.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Java.Util;
using AlraFen.Interfaces;
using Plugin.InAppBilling;
using Android.Provider;

using Xamarin.Forms.Platform.Android;
using AlraFen.Services;
using AlraFen.Models;

using IOPath = System.IO.Path;
using System;
using System.Globalization;
using Android.Icu.Util;
using Java.Lang;
using AndroidX.Core.App;
using Xamarin.Forms;
using AlraFen.Droid.BroadcastReceivers;

[assembly: Xamarin.Forms.Dependency(typeof(AlraFen.Droid.Services.AlarmServiceAndroid))]
namespace AlraFen.Droid.Services
{
    /// <summary>
    /// Registered as the Xamarin.Forms dependency for IAlarmService; WidgetBase also creates
    /// instances directly with new.
    /// </summary>
    public class AlarmServiceAndroid : FormsAppCompatActivity, IAlarmService
    {
        public void SetAlarmRecalcAndSetDaysLeftStringAtMidnight()
        {
            // Only the receiver type identifies this intent. Request code 0 is shared with two
            // other methods, yet their PendingIntents stay distinct because the intents name
            // different components.
            Intent myIntent = new Intent(Android.App.Application.Context, typeof(AlarmUpdateAtMidnightServiceReceiver));

            // Check if the alarm exists
            if (PendingIntent.GetBroadcast(Android.App.Application.Context, 0, myIntent, PendingIntentFlags.NoCreate) == null)
            {
                // Create the alarm
                PendingIntent pendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, 0, myIntent, 0);

                AlarmManager alarmManager = (AlarmManager)Android.App.Application.Context.ApplicationContext.GetSystemService(Context.AlarmService);

                // Calendar.Instance carries the current date and time, and only the time fields
                // are overwritten. Hour is the 12-hour field, so 0 with AmPm 0 gives 12:00:00 AM
                // today. If that moment has already passed, AlarmManager fires at once and then
                // repeats.
                Java.Util.Calendar firingCal = Java.Util.Calendar.Instance;
                firingCal.Set(Java.Util.CalendarField.Hour, 00); // At the hour you wanna fire
                firingCal.Set(Java.Util.CalendarField.Minute, 00); // Particular minute
                firingCal.Set(Java.Util.CalendarField.Second, 00); // particular second   
                firingCal.Set(Java.Util.CalendarField.AmPm, 00); // AM

                // Rtc uses wall-clock time and does not wake the device. The alarm repeats every
                // 24 hours, and AlarmManager delivers repeating alarms inexactly on current
                // Android versions.
                alarmManager.SetRepeating(AlarmType.Rtc, firingCal.TimeInMillis, AlarmManager.IntervalDay, pendingIntent);

                // The log line is written whether or not EnableLogging is set; only the toast
                // depends on that flag.
                AppSettingsService.WriteLog("@@@ Setting Days Left ALARM @@@" + System.DateTime.Now.ToLongTimeString());

                if (AppSettings.EnableLogging)
                {
                    Toast.MakeText(Android.App.Application.Context, "Setting Days Left ALARM!!!!!!", ToastLength.Long).Show();
                }
            }
            else
            {
                // An existing alarm is left untouched, so a new firing time set here only applies
                // once the old PendingIntent is gone.
                AppSettingsService.WriteLog("@@@ ALARM Already Exists!! @@@ --Midnight-- " + System.DateTime.Now.ToLongTimeString());

                if (AppSettings.EnableLogging)
                {
                    Toast.MakeText(Android.App.Application.Context, "@@@ ALARM Already Exists!! @@@ --Midnight`-- ", ToastLength.Long).Show();
                }
            }
        }


        public void SetNotificationsAlarm()
        {
            Intent myIntent = new Intent(Android.App.Application.Context, typeof(AlarmNotificationServiceReceiver));

            // Check if the alarm exists
            if (PendingIntent.GetBroadcast(Android.App.Application.Context, 0, myIntent, PendingIntentFlags.NoCreate) == null)
            {
                // Create the alarm
                PendingIntent pendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, 0, myIntent, 0);

                AlarmManager alarmManager = (AlarmManager)Android.App.Application.Context.ApplicationContext.GetSystemService(Context.AlarmService);

                Java.Util.Calendar firingCal = Java.Util.Calendar.Instance;
                // Hour 0, minute 15, AM gives a first trigger at 12:15 AM today. It then fires
                // every 30 minutes: 12:15, 12:45, 1:15 and so on.
                firingCal.Set(Java.Util.CalendarField.Hour, 00); // At the hour you wanna fire
                firingCal.Set(Java.Util.CalendarField.Minute, 15); // Particular minute
                firingCal.Set(Java.Util.CalendarField.Second, 00); // particular second   
                firingCal.Set(Java.Util.CalendarField.AmPm, 00); // AM

                alarmManager.SetRepeating(AlarmType.Rtc, firingCal.TimeInMillis, AlarmManager.IntervalHalfHour, pendingIntent);

                AppSettingsService.WriteLog("@@@ Setting SetNotificationsAlarm ALARM @@@" + System.DateTime.Now.ToLongTimeString());

                if (AppSettings.EnableLogging)
                {
                    Toast.MakeText(Android.App.Application.Context, "Setting SetNotificationsAlarm ALARM!!!!!!", ToastLength.Long).Show();
                }
            }
            else
            {
                AppSettingsService.WriteLog("@@@ ALARM Already Exists!! @@@ --Notifications-- " + System.DateTime.Now.ToLongTimeString());

                if (AppSettings.EnableLogging)
                {
                    Toast.MakeText(Android.App.Application.Context, "@@@ ALARM Already Exists!! @@@ --Notifications-- ", ToastLength.Long).Show();
                }
            }
        }

        public void SetSlideshowAlarm()
        {
            // Fixed request code that, together with the data URI and the category, identifies
            // this alarm's PendingIntent.
            int alarmId = 55;

            if (AppSettings.EnableLogging)
            {
                Toast.MakeText(Android.App.Application.Context, "ENTERING! SetSlideshowAlarm ALARM!!!!!!", ToastLength.Long).Show();
            }

            Intent myIntent = new Intent(Android.App.Application.Context, typeof(SlideshowAlarmReceiver));
            // Intent matching uses the data and category but not the extras. The NoCreate lookup,
            // the scheduling call and the cancel therefore reach the same PendingIntent only when
            // the URI, category, component and request code all agree.
            myIntent.SetData(Android.Net.Uri.Parse("myalarms://" + alarmId.ToString()));
            myIntent.AddCategory("intent");
            myIntent.PutExtra("ID", alarmId);

            // Check if the alarm exists
            bool alarmExists = PendingIntent.GetBroadcast(Android.App.Application.Context, alarmId, myIntent, PendingIntentFlags.NoCreate) != null;

            AlarmManager alarmManager = (AlarmManager)Android.App.Application.Context.ApplicationContext.GetSystemService(Context.AlarmService);

            if (AppSettings.SlideshowEnabled)
            {
                if (AppSettings.SelectedSlideshowIntervalChanged)
                {
                    // A changed interval is treated as no alarm, so the block below registers
                    // again. SetRepeating with a matching PendingIntent replaces the earlier alarm
                    // and does not add a second one.
                    if (alarmExists)
                    {
                        //  Interval changed - the alarm is set again below
                        alarmExists = false;

                        if (AppSettings.EnableLogging)
                        {
                            Toast.MakeText(Android.App.Application.Context, "CHANGING CANCELING SetSlideshowAlarm ALARM!!!!!!", ToastLength.Long).Show();
                        }
                    }

                    // Cleared even when no alarm existed, so each change leads to at most one
                    // reschedule.
                    AppSettings.SelectedSlideshowIntervalChanged = false;
                }

                if (!alarmExists)
                {
                    // The first trigger is 4:00:00 AM today, and the chosen interval then sets the
                    // spacing.
                    Java.Util.Calendar firingCal = Java.Util.Calendar.Instance;
                    firingCal.Set(Java.Util.CalendarField.Hour, 04); // At the hour you wanna fire
                    firingCal.Set(Java.Util.CalendarField.Minute, 00); // Particular minute
                    firingCal.Set(Java.Util.CalendarField.Second, 00); // particular second   
                    firingCal.Set(Java.Util.CalendarField.AmPm, 00); // AM

                    long interval = AlarmManager.IntervalDay;

                    // Maps the settings text to milliseconds: "5 Min" gives 300000 (5 × 60 × 1000)
                    // and "1 Min" gives 60000. Any other text, including null, keeps the one-day
                    // default.
                    switch (AppSettings.SelectedSlideshowInterval)
                    {
                        case "1 Min":
                            interval = 60000L;
                            break;
                        case "5 Min":
                            interval = 300000L;
                            break;
                        case "15 Min":
                            interval = AlarmManager.IntervalFifteenMinutes;
                            break;
                        case "30 Min":
                            interval = AlarmManager.IntervalHalfHour;
                            break;
                        case "1 Hr":
                            interval = AlarmManager.IntervalHour;
                            break;
                        case "12 Hrs":
                            interval = AlarmManager.IntervalHalfDay;
                            break;
                        case "1 Day":
                            interval = AlarmManager.IntervalDay;
                            break;
                    }

                    // Create the alarm
                    PendingIntent pendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, alarmId, myIntent, PendingIntentFlags.UpdateCurrent);

                    // UpdateCurrent keeps a single PendingIntent for this identity and refreshes
                    // its extras.
                    alarmManager.SetRepeating(AlarmType.Rtc, firingCal.TimeInMillis, interval, pendingIntent);

                    AppSettingsService.WriteLog("@@@ Setting SetSlideshowAlarm ALARM @@@" + System.DateTime.Now.ToLongTimeString());

                    if (AppSettings.EnableLogging)
                    {
                        Toast.MakeText(Android.App.Application.Context, "SETTING SetSlideshowAlarm ALARM!!!!!!", ToastLength.Long).Show();
                    }
                }
                else
                {
                    // Enabled, with an unchanged interval and an existing alarm, so nothing is
                    // rescheduled.
                    AppSettingsService.WriteLog("@@@ ALARM Already Exists!! @@@ --SetSlideshowAlarm-- " + System.DateTime.Now.ToLongTimeString());

                    if (AppSettings.EnableLogging)
                    {
                        Toast.MakeText(Android.App.Application.Context, "@@@ ALARM Already Exists!! @@@ --SetSlideshowAlarm-- ", ToastLength.Long).Show();
                    }
                }
            }
            else if (alarmExists)
            {
                //  Slideshow turned off - cancel the alarm
                PendingIntent pendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, alarmId, myIntent, PendingIntentFlags.UpdateCurrent);
                // Both calls are needed. AlarmManager.Cancel removes the schedule, and
                // PendingIntent.Cancel drops the token so the next NoCreate lookup returns null
                // and a later enable creates the alarm again.
                alarmManager.Cancel(pendingIntent);
                pendingIntent.Cancel();

                if (AppSettings.EnableLogging)
                {
                    Toast.MakeText(Android.App.Application.Context, "CANCELING SetSlideshowAlarm ALARM!!!!!!", ToastLength.Long).Show();
                }
            }
            else if (AppSettings.EnableLogging)
            {
                // Disabled with nothing registered, so only the optional toast is shown.
                Toast.MakeText(Android.App.Application.Context, "No Alarm Exists SetSlideshowAlarm ALARM!!!!!!", ToastLength.Long).Show();
            }
        }


        public void SetAlarmCreateBlogNotifications()
        {
            // Same exists-check pattern as the midnight alarm, but aimed at the blog-notification
            // receiver.
            Intent myIntent = new Intent(Android.App.Application.Context, typeof(AlarmCreateBlogNotificationsReceiver));

            // Check if the alarm exists
            if (PendingIntent.GetBroadcast(Android.App.Application.Context, 0, myIntent, PendingIntentFlags.NoCreate) == null)
            {
                // Create the alarm
                PendingIntent pendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, 0, myIntent, 0);

                AlarmManager alarmManager = (AlarmManager)Android.App.Application.Context.ApplicationContext.GetSystemService(Context.AlarmService);

                Java.Util.Calendar firingCal = Java.Util.Calendar.Instance;
                // Hour 3 with AmPm 1 (PM) makes 3:00 PM today the first trigger, and the alarm
                // then repeats every 24 hours.
                firingCal.Set(Java.Util.CalendarField.Hour, 03); // At the hour you wanna fire
                firingCal.Set(Java.Util.CalendarField.Minute, 00); // Particular minute
                firingCal.Set(Java.Util.CalendarField.Second, 00); // particular second   
                firingCal.Set(Java.Util.CalendarField.AmPm, 01); // PM

                alarmManager.SetRepeating(AlarmType.Rtc, firingCal.TimeInMillis, AlarmManager.IntervalDay, pendingIntent);

                AppSettingsService.WriteLog("@@@ Setting CreateBlogNotifications ALARM @@@" + System.DateTime.Now.ToLongTimeString());

                if (AppSettings.EnableLogging)
                {
                    Toast.MakeText(Android.App.Application.Context, "Setting CreateBlogNotifications ALARM!!!!!!", ToastLength.Long).Show();
                }
            }
            else
            {
                AppSettingsService.WriteLog("@@@ ALARM Already Exists!! @@@ --CreateBlogNotifications-- " + System.DateTime.Now.ToLongTimeString());

                if (AppSettings.EnableLogging)
                {
                    Toast.MakeText(Android.App.Application.Context, "@@@ ALARM Already Exists!! @@@ --CreateBlogNotifications-- ", ToastLength.Long).Show();
                }
            }
        }


    }
}
