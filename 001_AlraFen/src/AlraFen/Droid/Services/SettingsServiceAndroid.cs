/*
 * Copies the app's older Android SharedPreferences values into the AppSettings/AppSettingsService
 * store once, and serves as the Android ISettingsService that the shared code reaches through
 * DependencyService. ConvertSettingsToAppSettings reads each old value through the
 * SharedPreferences helpers in this class. It writes the value to AppSettings or
 * AppSettingsService, then marks that key with its own "...Converted" flag so a later run skips
 * it. A global success flag decides whether the conversion runs at all, and each failure is
 * reported to App Center. The explicit ISettingsService members forward to AppSettingsService,
 * NotificationAppService, NotificationHelper or the alarm service, so interface callers never
 * touch the old SharedPreferences file.
 */
using Android.App;
using AlraFen.Droid.Helpers;
using AlraFen.Models;
using AlraFen.Services;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Essentials;
using AlraFen.Interfaces;
using Android.Content;

[assembly: Xamarin.Forms.Dependency(typeof(AlraFen.Droid.Services.SettingsServiceAndroid))]
namespace AlraFen.Droid.Services

{
    /// <summary>
    /// The assembly-level Dependency attribute above registers this type, so shared code gets it
    /// through Xamarin.Forms DependencyService as an ISettingsService. Calls made inside the class
    /// to GetBoolProperty and the similar getters bind to the public SharedPreferences readers.
    /// Calls made through the interface bind to the explicit implementations further down.
    /// </summary>
    public class SettingsServiceAndroid : FormsAppCompatActivity, ISettingsService

    {

        /// <summary>
        /// Runs the single conversion step that exists, ConvertSettingsToAppSettings.
        /// </summary>
        public void ConvertOldStuffToNewStuff()

        {
            this.ConvertSettingsToAppSettings();
        }

        /// <summary>
        /// Converts the old settings in one pass and reports the result. Two levels of flags are
        /// kept. SuccessfullyConvertedSettingsToAppSettings gates the whole method, and each key's
        /// "...Converted" flag in AppSettingsService gates that key. After a partial failure, the
        /// next call repeats only the keys that are not yet marked.
        /// </summary>
        public void ConvertSettingsToAppSettings()

        {
            // If an earlier run ended with the flag still true, the method returns at once and
            // converts nothing.
            if (!AppSettings.SuccessfullyConvertedSettingsToAppSettings)
            {
                {
                    // The flag is set to true before any work is done, and every catch below sets
                    // it back to false. The success event at the end therefore fires only when no
                    // catch ran.
                    AppSettings.SuccessfullyConvertedSettingsToAppSettings = true;

                    // Only installs whose first build number is below 187 are converted. For
                    // example, "150" enters the block, but "200" skips it and still keeps the flag
                    // true from the line above, so it never converts. int.Parse requires the build
                    // string to be numeric.
                    if (int.Parse(VersionTracking.FirstInstalledBuild) < 187) //if first installed after new notifications
                    {
                        try
                        {

                            try
                            {
                                // Each key follows the same order: check its Converted flag, copy
                                // the value, then set the flag. Because the flag is written after
                                // the copy, a throw leaves the key unmarked so it is retried.
                                if (!AppSettingsService.GetBool("DepartureDateConverted"))
                                {
                                    AppSettings.DepartureDate = this.GetDateTimeProperty("DepartureDate");
                                    AppSettingsService.SetBool("DepartureDateConverted", true);
                                }
                            }
                            catch (Exception e)
                            {
                                AppSettings.SuccessfullyConvertedSettingsToAppSettings = false;
                                // App Center is started before every event or error is tracked. It
                                // is given the Android and iOS keys held in AppSettings.
                                AppCenter.Start("android=" + AppSettings.AppCenterSecretAndroid + ";" +
                                      "ios=" + AppSettings.AppCenterSecretIos, typeof(Analytics), typeof(Crashes));
                                var Properties = new Dictionary<string, string>();
                                Properties.Add("propertyName", "DepartureDateConverted");
                                // The reported value is read again through GetDateTimeProperty.
                                // That method turns an unreadable string into the current time, so
                                // the report can show the current time and not the stored text.
                                Properties.Add("Value", this.GetDateTimeProperty("DepartureDate").ToString());
                                Analytics.TrackEvent("ERRORing on DepartureDateConverted", Properties);
                            }

                            // This block has no try of its own. An exception here goes to the
                            // outer catch and skips every key after it in this run.
                            if (!AppSettingsService.GetBool("FullAppConverted"))
                            {
                                AppSettings.FullApp = this.GetBoolProperty("FullApp");
                                AppSettingsService.SetBool("FullAppConverted", true);
                            }

                            try
                            {
                                if (!AppSettingsService.GetBool("AppDownloadDateConverted"))
                                {
                                    // A missing key comes back as the current time, because of the
                                    // default that GetDateTimeProperty uses.
                                    AppSettings.AppDownloadDate = this.GetDateTimeProperty("AppDownloadDate");
                                    AppSettingsService.SetBool("AppDownloadDateConverted", true);
                                }

                            }
                            catch (Exception e)
                            {
                                AppSettings.SuccessfullyConvertedSettingsToAppSettings = false;
                                AppCenter.Start("android=" + AppSettings.AppCenterSecretAndroid + ";" +
                                      "ios=" + AppSettings.AppCenterSecretIos, typeof(Analytics), typeof(Crashes));
                                var Properties = new Dictionary<string, string>();
                                Properties.Add("propertyName", "AppDownloadDate");
                                Properties.Add("Value", this.GetDateTimeProperty("AppDownloadDate").ToString());
                                Analytics.TrackEvent("ERRORing on AppDownloadDateConverted", Properties);
                            }
                            if (!AppSettingsService.GetBool("SelectedImageConverted"))
                            {
                                // Some string and bool values go straight into AppSettingsService
                                // under the same key name, with no typed AppSettings property in
                                // between.
                                AppSettingsService.SetString("SelectedImage", this.GetStringProperty("SelectedImage"));
                                AppSettingsService.SetBool("SelectedImageConverted", true);
                            }

                            //Send Push Notifications for Previous Day's
                            if (AppSettings.DaysLeft > 0 && AppSettings.FullApp && this.GetNotificationDelivered("ExciteYourGoingToCytera"))
                            {
                                // This runs when days remain, FullApp is set, and the old
                                // SharedPreferences file marks a notification delivered under the
                                // name given above. The this. call binds to the public
                                // SharedPreferences reader, not to the ISettingsService version
                                // backed by NotificationAppService. ResetNotifications comes
                                // before GetPastNotifications.
                                NotificationHelper.ResetNotifications();
                                NotificationAppService.GetPastNotifications();
                                AppCenter.Start("android=" + AppSettings.AppCenterSecretAndroid + ";" +
                                           "ios=" + AppSettings.AppCenterSecretIos, typeof(Analytics), typeof(Crashes));
                                Analytics.TrackEvent("Fixing Notifications 11 24", null);
                            }

                            //Check for possible bad settings.

                            if (AppSettings.FullApp
                                      && !AppSettings.AlreadySetPastNotificationsAfterAppSettingsChange3
                                      && AppSettings.AppDownloadDate < new DateTime(2020, 3, 1))
                            {
                                // This runs once for full-app installs downloaded before the fixed
                                // cutoff date. AlreadySetPastNotificationsAfterAppSettingsChange3
                                // is set only after the reset, fetch and event, so a throw in
                                // between leaves the step to run again next time.
                                NotificationHelper.ResetNotifications(); //reset notifications for new time
                                NotificationAppService.GetPastNotifications();
                                AppCenter.Start("android=" + AppSettings.AppCenterSecretAndroid + ";" +
                                         "ios=" + AppSettings.AppCenterSecretIos, typeof(Analytics), typeof(Crashes));
                                Analytics.TrackEvent("Setting New Notification Variables", null);
                                AppSettings.AlreadySetPastNotificationsAfterAppSettingsChange3 = true;

                            }

                            if (!AppSettingsService.GetBool("EnableUserDevicePhotosConverted"))
                            {
                                // GetBoolProperty returns false for a key that was never stored,
                                // so a missing old value is copied as false and marked converted.
                                AppSettings.EnableUserDevicePhotos = this.GetBoolProperty("EnableUserDevicePhotos");
                                AppSettingsService.SetBool("EnableUserDevicePhotosConverted", true);
                            }
                            if (!AppSettingsService.GetBool("UnlockedImagesConverted"))
                            {
                                AppSettingsService.SetString("UnlockedImages", this.GetStringProperty("UnlockedImages"));
                                AppSettingsService.SetBool("UnlockedImagesConverted", true);
                            }
                            if (!AppSettingsService.GetBool("CyteraHotelConverted"))
                            {
                                AppSettingsService.SetBool("CyteraHotel", this.GetBoolProperty("CyteraHotel"));
                                AppSettingsService.SetBool("CyteraHotelConverted", true);
                            }
                            if (!AppSettingsService.GetBool("SendNotificationsConverted"))
                            {
                                AppSettingsService.SetBool("SendNotifications", this.GetBoolProperty("SendNotifications"));
                                AppSettingsService.SetBool("SendNotificationsConverted", true);
                            }
                            if (!AppSettingsService.GetBool("SendVacationTipsConverted"))
                            {
                                AppSettingsService.SetBool("SendVacationTips", this.GetBoolProperty("SendVacationTips"));
                                AppSettingsService.SetBool("SendVacationTipsConverted", true);
                            }
                            if (!AppSettingsService.GetBool("CyteraWorldConverted"))
                            {
                                AppSettings.CyteraWorld = this.GetBoolProperty("CyteraWorld");
                                AppSettingsService.SetBool("CyteraWorldConverted", true);
                            }

                            if (!AppSettingsService.GetBool("CyteraLandConverted"))
                            {
                                AppSettings.CyteraLand = this.GetBoolProperty("CyteraLand");
                                AppSettingsService.SetBool("CyteraLandConverted", true);
                            }
                            if (!AppSettingsService.GetBool("SelectedImagesConverted"))
                            {
                                AppSettingsService.SetString("SelectedImages", this.GetStringProperty("SelectedImages"));
                                AppSettingsService.SetBool("SelectedImagesConverted", true);
                            }
                            if (!AppSettingsService.GetBool("SlideshowEnabledConverted"))
                            {
                                AppSettings.SlideshowEnabled = this.GetBoolProperty("SlideshowEnabled");
                                AppSettingsService.SetBool("SlideshowEnabledConverted", true);
                            }
                            if (!AppSettingsService.GetBool("SelectedSlideshowIntervalConverted"))
                            {
                                // A missing string key is copied as the empty string returned by
                                // GetStringProperty.
                                AppSettings.SelectedSlideshowInterval = this.GetStringProperty("SelectedSlideshowInterval");
                                AppSettingsService.SetBool("SelectedSlideshowIntervalConverted", true);
                            }
                            if (!AppSettingsService.GetBool("SelectedSlideshowIntervalChangedConverted"))
                            {
                                AppSettings.SelectedSlideshowIntervalChanged = this.GetBoolProperty("SelectedSlideshowIntervalChanged");
                                AppSettingsService.SetBool("SelectedSlideshowIntervalChangedConverted", true);
                            }
                            if (!AppSettingsService.GetBool("NoNotifyStartConverted"))
                            {
                                // GetTimeSpanProperty has no catch. Text it can't parse throws to
                                // the outer catch, which skips all later keys and leaves this key
                                // unmarked.
                                AppSettings.NoNotifyStart = this.GetTimeSpanProperty("NoNotifyStart");
                                AppSettingsService.SetBool("NoNotifyStartConverted", true);
                            }
                            if (!AppSettingsService.GetBool("NoNotifyFinishConverted"))
                            {
                                AppSettings.NoNotifyFinish = this.GetTimeSpanProperty("NoNotifyFinish");
                                AppSettingsService.SetBool("NoNotifyFinishConverted", true);
                            }
                            if (!AppSettingsService.GetBool("FirstUseInitializationCompleteConverted"))
                            {
                                // The source key name differs from the destination, so the old
                                // "FirstUse" value becomes FirstUseInitializationComplete
                                // unchanged.
                                AppSettings.FirstUseInitializationComplete = this.GetBoolProperty("FirstUse");
                                AppSettingsService.SetBool("FirstUseInitializationCompleteConverted", true);
                            }
                            if (!AppSettingsService.GetBool("ResetVariablesDueToUpdateCompleteConverted"))
                            {
                                // An old key with a different name feeds
                                // ResetVariablesDueToUpdateComplete, and its bool is copied
                                // unchanged.
                                AppSettings.ResetVariablesDueToUpdateComplete = this.GetBoolProperty("ResetVariables11092019ppp");
                                AppSettingsService.SetBool("ResetVariablesDueToUpdateCompleteConverted", true);
                            }
                            if (!AppSettingsService.GetBool("DefaultImageConverted"))
                            {
                                AppSettings.DefaultImage = this.GetStringProperty("DefaultImage");
                                AppSettingsService.SetBool("DefaultImageConverted", true);
                            }
                            if (!AppSettingsService.GetBool("DaysLeftStringConverted"))
                            {
                                AppSettings.DaysLeftString = this.GetStringProperty("DaysLeftString");
                                AppSettingsService.SetBool("DaysLeftStringConverted", true);
                            }
                            if (!AppSettingsService.GetBool("DepartureDateSetDateConverted"))
                            {
                                AppSettings.DepartureDateSetDate = this.GetDateTimeProperty("DepartureDateSetDate");
                                AppSettingsService.SetBool("DepartureDateSetDateConverted", true);
                            }
                            if (!AppSettingsService.GetBool("EnableLoggingConverted"))
                            {
                                AppSettings.EnableLogging = this.GetBoolProperty("EnableLogging");
                                AppSettingsService.SetBool("EnableLoggingConverted", true);
                            }
                            if (!AppSettingsService.GetBool("CheckForPastDueNotificationsOnMainPageLoadConverted"))
                            {
                                AppSettings.CheckForPastDueNotificationsOnMainPageLoad = this.GetBoolProperty("CheckForPastDueNotificationsOnMainPageLoad");
                                AppSettingsService.SetBool("CheckForPastDueNotificationsOnMainPageLoadConverted", true);
                            }
                            if (!AppSettingsService.GetBool("ShowDebugPanelsConverted"))
                            {
                                AppSettings.ShowDebugPanels = this.GetBoolProperty("ShowDebugPanels");
                                AppSettingsService.SetBool("ShowDebugPanelsConverted", true);
                            }

                            if (!AppSettingsService.GetBool("LastDateCheckedForPassedDueConverted"))
                            {
                                AppSettings.LastDateCheckedForPassedDue = this.GetDateTimeProperty("LastDateCheckedForPassedDue");
                                AppSettingsService.SetBool("LastDateCheckedForPassedDueConverted", true);
                            }
                            if (!AppSettingsService.GetBool("EnablePushNotificationsConverted"))
                            {
                                AppSettings.EnablePushNotifications = this.GetBoolProperty("EnablePushNotifications");
                                AppSettingsService.SetBool("EnablePushNotificationsConverted", true);
                            }
                            if (!AppSettingsService.GetBool("EnablePushNotificationsPreReleaseConverted"))
                            {
                                AppSettings.EnablePushNotificationsPreRelease = this.GetBoolProperty("EnablePushNotificationsPreRelease");
                                AppSettingsService.SetBool("EnablePushNotificationsPreReleaseConverted", true);
                            }
                            if (!AppSettingsService.GetBool("AdTestModeConverted"))
                            {
                                AppSettings.AdTestMode = this.GetBoolProperty("AdTestMode");
                                AppSettingsService.SetBool("AdTestModeConverted", true);
                            }

                            if (!AppSettingsService.GetBool("AppliedThemeCardHexNumberConverted"))
                            {
                                // The stored string is copied as is, with no check of its format.
                                AppSettings.AppliedThemeCardHexNumber = this.GetStringProperty("AppliedThemeCardHexNumber");
                                AppSettingsService.SetBool("AppliedThemeCardHexNumberConverted", true);
                            }
                            if (!AppSettingsService.GetBool("FirstTimeUseQuestionsAnsweredConverted"))
                            {
                                AppSettings.FirstTimeUseQuestionsAnswered = this.GetBoolProperty("FirstTimeUseQuestionsAnswered");
                                AppSettingsService.SetBool("FirstTimeUseQuestionsAnsweredConverted", true);
                            }

                            // This reset runs after every key has been copied, so the
                            // notifications are rebuilt from the converted values. In one run it
                            // can follow the one or two earlier resets above.
                            NotificationHelper.ResetNotifications(); //reset notifications for new time
                            NotificationAppService.GetPastNotifications();

                        }
                        catch (Exception e)
                        {
                            // Any exception not caught by an inner try ends up here. The flag
                            // returns to false so the next call retries, and only the keys not yet
                            // marked are repeated.
                            AppSettings.SuccessfullyConvertedSettingsToAppSettings = false;
                            AppCenter.Start("android=" + AppSettings.AppCenterSecretAndroid + ";" +
                                  "ios=" + AppSettings.AppCenterSecretIos, typeof(Analytics), typeof(Crashes));
                            Analytics.TrackEvent("ERROR ConvertSettingsToAppSettings SSA", null);
                            // The exception itself is recorded with Crashes, beside the named
                            // event above.
                            Crashes.TrackError(e);
                        }

                        // Still true here only if none of the three catches ran.
                        if (AppSettings.SuccessfullyConvertedSettingsToAppSettings)
                        {

                            AppCenter.Start("android=" + AppSettings.AppCenterSecretAndroid + ";" +
                                     "ios=" + AppSettings.AppCenterSecretIos, typeof(Analytics), typeof(Crashes));
                            Analytics.TrackEvent("SUCCESS ConvertSettingsToAppSettings SSA", null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the computed days-left text into the stored DaysLeftString, which is the value
        /// that is persisted.
        /// </summary>
        public void CalcAndSetDaysLeftString()

        {
            AppSettings.DaysLeftString = AppSettings.DaysLeftCalculatedString;
        }


        #region "Notifications"

        /// <summary>
        /// Reads the old SharedPreferences key made of "NotificationDelivered" plus the name. A
        /// missing key gives false.
        /// </summary>
        public bool GetNotificationDelivered(string name)

        {
            return this.GetBoolProperty("NotificationDelivered" + name);
        }

        /// <summary>
        /// Uses the same prefix scheme with "FriendlyReminderDelivered". The interface version
        /// below uses the same prefix in AppSettingsService.
        /// </summary>
        public bool GetFriendlyReminderDelivered(string name)

        {
            return this.GetBoolProperty("FriendlyReminderDelivered" + name);
        }

        #endregion

        #region "SharedPreferences" //for converting older settings to appsettings

        /// <summary>
        /// Every old-file reader opens the same private preferences file, "PREFERENCE_NAME". A
        /// missing key here gives false.
        /// </summary>
        public bool GetBoolProperty(string propertyName)

        {
            return Android.App.Application.Context.GetSharedPreferences("PREFERENCE_NAME", FileCreationMode.Private).GetBoolean(propertyName, false);
        }

        /// <summary>
        /// Parses a stored date string with Convert.ToDateTime in the current culture. A missing
        /// key defaults to DateTime.Now as text, and parsing that back loses the sub-second part.
        /// </summary>
        public DateTime GetDateTimeProperty(string propertyName)

        {
            ISharedPreferences sharedPreferences =
                                 Android.App.Application.Context.GetSharedPreferences("PREFERENCE_NAME", Android.Content.FileCreationMode.Private);
            string stringDate = sharedPreferences.GetString(propertyName, DateTime.Now.ToString());
            DateTime returnDate = DateTime.Now;
            try
            {
                // If the stored text uses a culture form such as "a. m.", this first parse can
                // throw, which leads to the retry below.
                returnDate = Convert.ToDateTime(stringDate);
            }
            catch (Exception e)
            {
                //Some iOS users were having a problem with this with a character.
                try
                {
                    // For example, "10:00:00 p. m." becomes "10:00:00 pm" before the second parse.
                    stringDate = stringDate.Replace("a. m.", "am").Replace("p. m.", "pm");
                    returnDate = Convert.ToDateTime(stringDate);
                }
                catch (Exception ex)
                {
                    // The second failure is reported with the key and its raw stored text, so the
                    // bad string can be seen in analytics.
                    AppCenter.Start("android=" + AppSettings.AppCenterSecretAndroid + ";" +
                                      "ios=" + AppSettings.AppCenterSecretIos, typeof(Analytics), typeof(Crashes));
                    var Properties = new Dictionary<string, string>();
                    Properties.Add("propertyName", propertyName);
                    Properties.Add("Value", sharedPreferences.GetString(propertyName, DateTime.Now.ToString()));
                    Analytics.TrackEvent("Invalid DateTime String ERROR", Properties);
                    Crashes.TrackError(ex);
                    // The method never throws a parse error to the caller. After both attempts
                    // fail, it falls back to the current time.
                    returnDate = DateTime.Now;
                }
            }
            return returnDate;
        }

        /// <summary>
        /// Unlike GetDateTimeProperty, a missing key (read as "") or unparseable text gives null
        /// rather than the current time, and nothing is reported.
        /// </summary>
        public DateTime? GetNullableDateTimeProperty(string propertyName)

        {
            DateTime dateValue;
            if (DateTime.TryParse(Android.App.Application.Context.GetSharedPreferences("PREFERENCE_NAME", Android.Content.FileCreationMode.Private).GetString(propertyName, ""), out dateValue))
            {
                return dateValue;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// The time of day of the stored date-time is returned. For example, stored at 22:00 on
        /// any day gives 22:00:00. A missing key gives the
        /// current time of day. Text that can't be parsed throws, and this method has no catch.
        /// </summary>
        public TimeSpan GetTimeSpanProperty(string propertyName)

        {
            return (Convert.ToDateTime(Android.App.Application.Context.GetSharedPreferences("PREFERENCE_NAME", Android.Content.FileCreationMode.Private)
                                                        .GetString(propertyName, DateTime.Now.ToString())).TimeOfDay);
        }

        /// <summary>
        /// A missing key gives the empty string, never null.
        /// </summary>
        public string GetStringProperty(string propertyName)

        {
            return Android.App.Application.Context.GetSharedPreferences("PREFERENCE_NAME", Android.Content.FileCreationMode.Private).GetString(propertyName, "");
        }

        #endregion

        #region "ISettingsService" //the app's settings, kept by AppSettingsService

        /// <summary>
        /// Delivery state for interface callers is kept by NotificationAppService, not by the old
        /// preferences file.
        /// </summary>
        public void SetNotificationDelivered(string name, bool value) => NotificationAppService.SetNotificationDelivered(name, value);
        bool ISettingsService.GetNotificationDelivered(string name) => NotificationAppService.GetNotificationDelivered(name);
        public void SetFriendlyReminderDelivered(string name, bool value) => AppSettingsService.SetBool("FriendlyReminderDelivered" + name, value);
        bool ISettingsService.GetFriendlyReminderDelivered(string name) => AppSettingsService.GetBool("FriendlyReminderDelivered" + name);
        /// <summary>
        /// The explicit getters from here on read AppSettingsService under the same key name that
        /// the public SharedPreferences readers use, so the result depends on which reference type
        /// the caller holds.
        /// </summary>
        bool ISettingsService.GetBoolProperty(string propertyName) => AppSettingsService.GetBool(propertyName);
        DateTime ISettingsService.GetDateTimeProperty(string propertyName) => AppSettingsService.GetDateTime(propertyName);
        TimeSpan ISettingsService.GetTimeSpanProperty(string propertyName) => AppSettingsService.GetTimeSpan(propertyName);
        string ISettingsService.GetStringProperty(string propertyName) => AppSettingsService.GetString(propertyName);
        /// <summary>
        /// The setters write only to AppSettingsService, never back to the old preferences file.
        /// </summary>
        public void SetBoolProperty(string propertyName, bool value) => AppSettingsService.SetBool(propertyName, value);
        public void SetDateTimeProperty(string propertyName, DateTime value) => AppSettingsService.SetDateTime(propertyName, value);
        public void SetStringProperty(string propertyName, string value) => AppSettingsService.SetString(propertyName, value);
        public void SetTimeSpanProperty(string propertyName, TimeSpan value) => AppSettingsService.SetTimeSpan(propertyName, value);
        public void ResetNotifications() => NotificationHelper.ResetNotifications();
        /// <summary>
        /// Creates a new AlarmServiceAndroid on each call and sets the midnight recalculation alarm
        /// through it.
        /// </summary>
        public void RecalcAndSetDaysLeftStringAtMidnight() => new AlarmServiceAndroid().SetAlarmRecalcAndSetDaysLeftStringAtMidnight();
        /// <summary>
        /// Starting the service means setting the notification alarms and the days-left alarms
        /// through NotificationHelper.
        /// </summary>
        public void StartNotificationService() => NotificationHelper.SetNotificationAndDaysLeftAlarms();
        /// <summary>
        /// Returns the Android API level as a plain number, taken from the SdkInt enum.
        /// </summary>
        public int GetAndroidVersion() => (int)Android.OS.Build.VERSION.SdkInt;
        public void SendDebugNotificationNow(string nameId) => NotificationHelper.DebugBuildAndSendNotification(nameId);

        public void CheckForNotificationsNow()
        {
            // NotificationAppService returns at most two notifications, a regular one and a
            // blog-post one through the out parameter. Either may be null. Each one that is
            // present is built and sent, the regular one first.
            var notification = NotificationAppService.CheckForNotificationsNow(out var blogPostNotification);
            if (notification != null)
                NotificationHelper.BuildAndSendNotification(notification);
            if (blogPostNotification != null)
                NotificationHelper.BuildAndSendNotification(blogPostNotification);
        }

        #endregion

    }

}
