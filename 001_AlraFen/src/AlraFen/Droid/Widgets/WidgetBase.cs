/*
 * Shared home-screen widget behavior for the concrete widget receivers. On update and on first
 * enable it refreshes every widget through UpdateWidgetServiceAndroid. It then registers the
 * notifications, midnight and slideshow alarms through AlarmServiceAndroid, whose existence checks
 * keep repeated calls from creating duplicate alarms. A broadcast with the "WidgetClicked" action
 * opens the app's launch activity. Both helpers are created lazily, once per provider instance.
 */
using AlraFen.Droid.Services;
using AlraFen.Services;

using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.OS;

namespace AlraFen.Droid.Widgets
{
    public abstract class WidgetBase : AppWidgetProvider
    {
        /// <summary>
        /// A broadcast opens the app only when its action equals this exact string.
        /// </summary>
        static string _widgetClicked = "WidgetClicked";

        private UpdateWidgetServiceAndroid _updateWidgetServiceAndroid;
        private UpdateWidgetServiceAndroid UpdateWidgetServiceAndroid
        {
            get
            {
                return _updateWidgetServiceAndroid ?? (_updateWidgetServiceAndroid = new UpdateWidgetServiceAndroid());
            }
        }

        private AlarmServiceAndroid _alarmServiceAndroid;
        private AlarmServiceAndroid AlarmServiceAndroid
        {
            get
            {
                return _alarmServiceAndroid ?? (_alarmServiceAndroid = new AlarmServiceAndroid());
            }
        }

        /// <summary>
        /// Because this is async void, the platform does not wait for it, so the widget refresh and
        /// alarm setup can still be running after the method returns. The alarms are set only after
        /// the refresh completes.
        /// </summary>
        public async override void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
            AppSettingsService.WriteLog("Widget OnReceive Begin");

            await UpdateWidgetServiceAndroid.UpdateAllWidgetsAsync();
            AlarmServiceAndroid.SetNotificationsAlarm();
            AlarmServiceAndroid.SetAlarmRecalcAndSetDaysLeftStringAtMidnight();
            AlarmServiceAndroid.SetSlideshowAlarm();

            base.OnUpdate(context, appWidgetManager, appWidgetIds);

            AppSettingsService.WriteLog("Widget OnReceive Begin");
        }

        public override void OnReceive(Context context, Intent intent)
        {
            AppSettingsService.WriteLog("Widget OnReceive Begin");
            // The base call routes standard widget broadcasts such as update and enable to the
            // overrides in this class before the click check runs.
            base.OnReceive(context, intent);

            if (_widgetClicked.Equals(intent.Action))
            {
                context.StartActivity(context.PackageManager.GetLaunchIntentForPackage(context.PackageName));
            }

            AppSettingsService.WriteLog("Widget OnReceive End");
        }

        public override void OnAppWidgetOptionsChanged(Context context, AppWidgetManager appWidgetManager, int appWidgetId, Bundle newOptions)
        {
            AppSettingsService.WriteLog("Widget OnAppWidgetOptionsChanged Start");

            base.OnAppWidgetOptionsChanged(context, appWidgetManager, appWidgetId, newOptions);

            AppSettingsService.WriteLog("Widget OnAppWidgetOptionsChanged End");
        }

        public async override void OnEnabled(Context context)
        {
            AppSettingsService.WriteLog("Widget OnEnabled Begin");

            // Here the base call runs before the refresh, whereas in OnUpdate it runs after.
            base.OnEnabled(context);

            await UpdateWidgetServiceAndroid.UpdateAllWidgetsAsync();
            AlarmServiceAndroid.SetNotificationsAlarm();
            AlarmServiceAndroid.SetAlarmRecalcAndSetDaysLeftStringAtMidnight();
            AlarmServiceAndroid.SetSlideshowAlarm();

            AppSettingsService.WriteLog("Widget OnEnabled End");
        }
    }
}
