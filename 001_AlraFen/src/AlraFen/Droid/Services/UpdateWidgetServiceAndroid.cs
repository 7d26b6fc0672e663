/*
 * Refreshes the app's home-screen widgets on Android and provides related device actions through a
 * dependency-service class. UpdateAllWidgetsAsync loads the selected background image once, either
 * a user photo file scaled to the display or a bundled drawable. It then rebuilds the RemoteViews
 * for every vertical and horizontal widget instance with the days-left text, theme color, image
 * and a tap broadcast. The three Update methods all queue that same full refresh on the main
 * thread. Other members check whether any widget is placed, ask the launcher to pin one, open the
 * store listing, or show a toast.
 */
using AlraFen.CustomControls;
using AlraFen.Interfaces;
using AlraFen.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Android.Appwidget;
using Android.Widget;
using AlraFen.Droid.Widgets;
using System.Collections.Generic;
using AlraFen.Droid.Helpers;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using static Android.Appwidget.AppWidgetManager;
using Android.Content;
using Android.App;
using AlraFen.Enums;
using AlraFen.Models;
using Android.Graphics;
using AlraFen.Droid.DependencyServices;
using Xamarin.Forms.Platform.Android;
using Plugin.InAppBilling;
using AppCenter = Microsoft.AppCenter.AppCenter;
using Crashes = Microsoft.AppCenter.Crashes.Crashes;
using Class = Java.Lang.Class;
using AlraFen.Droid.BroadcastReceivers;
using AlraFen.Droid.Renderers;
using Plugin.CurrentActivity;
using Android.Content.PM;
using Android.Net;
using Xamarin.Essentials;
using System.Collections.Generic;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

[assembly: Xamarin.Forms.Dependency(typeof(AlraFen.Droid.Services.UpdateWidgetServiceAndroid))]
namespace AlraFen.Droid.Services
{
    /// <summary>
    /// Although it derives from an activity, every member uses the application context, not this
    /// instance's own activity state.
    /// </summary>
    public class UpdateWidgetServiceAndroid : Xamarin.Forms.Platform.Android.FormsAppCompatActivity, IUpdateWidget
    {
        /// <summary>
        /// Action string put on each widget's tap intent, which the widget's broadcast receiver
        /// uses to recognize a click.
        /// </summary>
        private static string _widgetClicked = "WidgetClicked";

        public UpdateWidgetServiceAndroid()
        {
        }


        /// <summary>
        /// Any exception in the refresh is caught and reported to App Center instead of reaching
        /// the caller, so a failed refresh leaves the widgets as they were.
        /// </summary>
        public async Task UpdateAllWidgetsAsync()
		{
            try
            {
                // The settings conversion runs first, so the reads of AppSettings below see
                // converted values.
                var settingsService = new SettingsServiceAndroid();
                settingsService.ConvertOldStuffToNewStuff();

                AppWidgetManager appWidgetManager = GetInstance(Android.App.Application.Context);
                // Treated as a file path to a user photo when it contains "UDCUserPhotos";
                // otherwise it is taken as the name of a bundled drawable.
                bool isUserDevicePhoto = AppSettings.SelectedImage.Contains("UDCUserPhotos");


                Bitmap imgBitmap = null;
                int imageResourceId = 0;
               
                if (isUserDevicePhoto)
                {
                    // The photo is decoded and scaled once, and the same bitmap is then sent to
                    // every widget instance.
                    imgBitmap = await BitmapFactory.DecodeFileAsync(AppSettings.SelectedImage);
                    var newWidth = System.Convert.ToInt32(DeviceDisplay.MainDisplayInfo.Width);
                    var newHeight = System.Convert.ToInt32(DeviceDisplay.MainDisplayInfo.Height);
                    var mediaService = new MediaService();
                    imgBitmap = mediaService.ResizeBitmapKeepAspect(imgBitmap, newWidth, newHeight);
                }
                else
                {
                    // A name that is not in the bundled photo list is replaced in AppSettings with
                    // "img_004" before the resource lookup.
                    if (!AlraFen.Images.MasterPhotos.AppPhotos.Contains(AppSettings.SelectedImage))
                    {
                        AppSettings.SelectedImage = "img_004";
                    }

                    // Gets the drawable id by reflection on the generated Resource.Drawable class.
                    // A name with no matching field makes GetField return null, so this throws and
                    // the catch reports it.
                    imageResourceId = (int)typeof(Resource.Drawable).GetField(AppSettings.SelectedImage).GetValue(null);
                }

                ////Widget Vertical Here
                ComponentName myVerticalWidget = new ComponentName(Android.App.Application.Context, Class.FromType(typeof(WidgetVertical)).Name);
                var appWidgetIds = appWidgetManager.GetAppWidgetIds(myVerticalWidget);

                // Each placed vertical widget gets its own RemoteViews. An empty id array skips
                // the loop.
                for (int i = 0; i < appWidgetIds.Length; i++)
                {
                    //Fresh background
                    var widgetColor = TryGetAppliedThemeColorFromSettings();

                    Intent intent = new Intent(Android.App.Application.Context, typeof(WidgetVertical));
                    intent.AddCategory("intent");
                    intent.SetAction(_widgetClicked); //You need this two lines for the onreceive() to get called.
                    intent.PutExtra("appWidgetIds", appWidgetIds[i]);
                    // UpdateCurrent makes a matching existing PendingIntent take this intent's
                    // extras instead of a new PendingIntent being created.
                    var pendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, 0, intent, PendingIntentFlags.UpdateCurrent);//One

                    RemoteViews remoteView = new RemoteViews(Android.App.Application.Context.PackageName, Resource.Layout.widget_vertical);
                    remoteView.SetOnClickPendingIntent(Resource.Id.widgetLayout, pendingIntent);//Two
                    // The vertical layout shows the preformatted days-left string, while the
                    // horizontal one shows the bare number between "Days" and "Left".
                    remoteView.SetTextViewText(Resource.Id.daysLeftView, AppSettings.DaysLeftCalculatedString);
                    // RemoteViews invokes setBackgroundColor by name, and the cast passes the
                    // color as its packed ARGB int.
                    remoteView.SetInt(Resource.Id.cardLayout, "setBackgroundColor", (int)widgetColor);
                    remoteView.SetInt(Resource.Id.daysLeftBackgroundLayoutVertical, "setBackgroundColor", (int)widgetColor);

                    // A user photo is sent as a bitmap; a bundled image is sent as a resource id
                    // for the view to load.
                    if (isUserDevicePhoto)
                    {
                        remoteView.SetImageViewBitmap(Resource.Id.imageViewWidget, imgBitmap);
                    }
                    else
                    {
                        remoteView.SetInt(Resource.Id.imageViewWidget, "setImageResource", imageResourceId);
                    }

                    ////Update The Widget
                    appWidgetManager.UpdateAppWidget(appWidgetIds[i], remoteView);
                }

                ////Widget Horizontal Here
                ComponentName myHorizontalWidget = new ComponentName(Android.App.Application.Context, Class.FromType(typeof(WidgetHorizontal)).Name);
                var appWidgetIdsHorizontal = appWidgetManager.GetAppWidgetIds(myHorizontalWidget);

                // Same steps for horizontal widget instances, using the horizontal layout and text
                // views.
                for (int i = 0; i < appWidgetIdsHorizontal.Length; i++)
                {
                    //Fresh background
                    var widgetColor = TryGetAppliedThemeColorFromSettings();

                    Intent intent = new Intent(Android.App.Application.Context, typeof(WidgetVertical));
                    intent.AddCategory("intent");
                    intent.SetAction(_widgetClicked); //You need this two lines for the onreceive() to get called.
                    intent.PutExtra("appWidgetIds", appWidgetIdsHorizontal[i]);
                    var pendingIntent = PendingIntent.GetBroadcast(Android.App.Application.Context, 0, intent, PendingIntentFlags.UpdateCurrent);//One

                    RemoteViews remoteView = new RemoteViews(Android.App.Application.Context.PackageName, Resource.Layout.widget_horizontal);
                    remoteView.SetOnClickPendingIntent(Resource.Id.widgetLayout, pendingIntent);//Two
                    remoteView.SetTextViewText(Resource.Id.daysTextViewUpper, "Days");
                    remoteView.SetTextViewText(Resource.Id.daysTextViewLower, "Left");
                    remoteView.SetTextViewText(Resource.Id.daysLeftViewHorizontal, AppSettings.DaysLeft.ToString());
                    remoteView.SetInt(Resource.Id.cardLayout, "setBackgroundColor", (int)widgetColor);
                    remoteView.SetInt(Resource.Id.daysLeftBackgroundLayoutVertical, "setBackgroundColor", (int)widgetColor);

                    if (isUserDevicePhoto)
                    {
                        remoteView.SetImageViewBitmap(Resource.Id.imageViewWidget, imgBitmap);
                    }
                    else
                    {
                        remoteView.SetInt(Resource.Id.imageViewWidget, "setImageResource", imageResourceId);
                    }

                    ////Update The Widget
                    appWidgetManager.UpdateAppWidget(appWidgetIdsHorizontal[i], remoteView);
                }
            }
            catch (Exception ex)
            {
                // App Center is started with the Analytics and Crashes services before TrackError,
                // so error reporting is set up when this path runs.
                AppCenter.Start($"android={AppSettings.AppCenterSecretAndroid};" + $"ios={AppSettings.AppCenterSecretIos}", typeof(Analytics), typeof(Crashes));

                // The first key is only a marker for where the error came from; the others add the
                // exception text, network state and device details.
                Dictionary<string, string> errorSettings = new Dictionary<string, string>
                {
                    { "IN UpdateAllWidgetsAsync", "" },
                    { "ExceptionToString", ex.ToString() },
                    { "NetworkAccess", Connectivity.NetworkAccess.ToString() },
                    { "DeviceInfoManufacturer", DeviceInfo.Manufacturer },
                    { "DeviceInfoName", DeviceInfo.Name },
                    { "DeviceInfoModel", DeviceInfo.Model }
                };

                Crashes.TrackError(ex, errorSettings);
            }
        }

        /// <summary>
        /// Returns true if at least one vertical or horizontal widget is placed. The horizontal ids
        /// are queried only when no vertical widget was found.
        /// </summary>
        public bool WidgetIsInUse()
		{
            AppWidgetManager appWidgetManager = GetInstance(Android.App.Application.Context);

            ComponentName verticalWidget = new ComponentName(Android.App.Application.Context, Java.Lang.Class.FromType(typeof(WidgetVertical)).Name);
            var verticalWidgetIds = appWidgetManager.GetAppWidgetIds(verticalWidget);

            var boolIsInUse = false;

            // The loop body runs only when the array is not empty, so this amounts to a count
            // check.
            foreach (var widget in verticalWidgetIds)
                boolIsInUse = true;

            if(!boolIsInUse)
            {
                ComponentName horizontalWidget = new ComponentName(Android.App.Application.Context, Java.Lang.Class.FromType(typeof(WidgetHorizontal)).Name);
                var horizontalWidgetIds = appWidgetManager.GetAppWidgetIds(horizontalWidget);

                foreach (var widget in horizontalWidgetIds)
                    boolIsInUse = true;
            }

            return boolIsInUse;
		}


        /// <summary>
        /// Falls back to the fixed color "#2196f3" when the saved theme hex is missing or cannot be
        /// parsed, because ParseColor throws on bad input.
        /// </summary>
        public Android.Graphics.Color TryGetAppliedThemeColorFromSettings()
		{
            try
            {
                return Android.Graphics.Color.ParseColor(AppSettings.AppliedThemeCardHexNumber);
            }
            catch(Exception ex)
			{
                return Android.Graphics.Color.ParseColor("#2196f3");
            }
        }


        /// <summary>
        /// Returns at once. The task only posts the refresh to the main thread, so callers cannot
        /// await the refresh or see it finish.
        /// </summary>
        public void UpdateDaysLeft()
        {
            var t1 = new System.Threading.Tasks.Task(() => Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(async () => await UpdateAllWidgetsAsync()));
            t1.Start();
        }

        /// <summary>
        /// Same full refresh as UpdateDaysLeft; a background change updates every field of every
        /// widget.
        /// </summary>
        public void UpdateBackgroundPicture()
        {
            var t1 = new System.Threading.Tasks.Task(() => Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(async () => await UpdateAllWidgetsAsync()));
            t1.Start();
        }

        /// <summary>
        /// Same full refresh; a color change redraws the whole widget, not just its color.
        /// </summary>
        public void UpdateWidgetColor()
        {
            var t1 = new System.Threading.Tasks.Task(() => Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(async () => await UpdateAllWidgetsAsync()));
            t1.Start();
        }

        /// <summary>
        /// The store app's market URI is tried first. If StartActivity throws, for example when no
        /// app handles that scheme, the catch opens the web listing instead.
        /// </summary>
        public void CheckForUpdate()
        {
            try
            {
                //Try Google Play First
                Intent intent = new Intent();
                // NewTask is needed because the activity is started from the application context,
                // not from an activity.
                intent.AddFlags(ActivityFlags.NewTask);
                intent.SetData(Android.Net.Uri.Parse("market://details?id=com.example.AlraFen"));

                Android.App.Application.Context.StartActivity(intent);
            }
            catch (Exception ex)
            {
                //If Google Play Fails Try Web
                Intent intent = new Intent();
                intent.AddFlags(ActivityFlags.NewTask);
                intent.SetData(Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=com.example.AlraFen"));

                Android.App.Application.Context.StartActivity(intent);
            }
        }

        /// <summary>
        /// Only the two exact choice strings below select a widget type; any other text leaves
        /// componentName null and nothing happens.
        /// </summary>
        public void AddWidgetToHomeScreen(string usersWigetChoice)
		{
            AppWidgetManager appWidgetManager = GetInstance(Android.App.Application.Context);
            ComponentName componentName = null;

            switch (usersWigetChoice)
            {
                case "Vertical Widget (resizable)":
                    componentName = new ComponentName(Android.App.Application.Context, Java.Lang.Class.FromType(typeof(WidgetVertical)).Name);
                    break;
                case "Horizontal Widget (fixed small)":
                    componentName = new ComponentName(Android.App.Application.Context, Java.Lang.Class.FromType(typeof(WidgetHorizontal)).Name);
                    break;
            }

            if (componentName != null)
            {
                // When the launcher reports the widget was placed, this broadcast goes to
                // WidgetAddedReceiver.
                var intent = new Intent(Android.App.Application.Context, typeof(WidgetAddedReceiver));
                intent.AddCategory("WidgetPalcedOnHomeScreen");
                // OneShot lets the success callback fire only once.
                PendingIntent successCallback = PendingIntent.GetBroadcast(Android.App.Application.Context, 0, intent, PendingIntentFlags.OneShot);

                // On launchers without pin support the request is skipped without notice.
                if (appWidgetManager.IsRequestPinAppWidgetSupported)
                {
                    appWidgetManager.RequestPinAppWidget(componentName, null, successCallback);
                }
            }
        }


        /// <summary>
        /// Passes the message straight to NotificationHelper.
        /// </summary>
        public void CreateFormattedToast(string toastMessage)
        {
            NotificationHelper.CreateFormattedToast(toastMessage);
        }
    }
}
