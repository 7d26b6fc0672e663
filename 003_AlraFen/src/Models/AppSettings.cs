/*
 * Gives the rest of the app one static place to read and write its saved settings. Nearly every
 * property is a thin get/set pair over AppSettingsService, and most use nameof(Property) as the
 * storage key, so renaming such a property silently changes where its value is kept. On top of
 * that plain storage, a few properties add defaults for blank values, comma-joined lists, behavior
 * chosen by the current app variant in CurrentAppNameEnum, and live values derived from the clock
 * such as DaysLeft. Several setters also send changes out to platform services obtained through
 * DependencyService (widget refreshes, notification resets) and to App Center Analytics and Push.
 * The DependencyService calls sit in empty catch blocks, so a missing platform service does not
 * stop the setting from being saved. Screen metrics are worked out once, when the class is first
 * used.
 */
using AlraFen.ExtentionMethods;
using AlraFen.Images;
using AlraFen.Interfaces;
using AlraFen.Services;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Push;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

using AlraFen.Enums;

namespace AlraFen.Models
{
    public static class AppSettings
    {
        #region Properties We Dont Want To Sync (and do sync) between iOS and Android

        //these settings are very specific to the device
        public static AppNameEnum CurrentAppNameEnum
        {
            get
            {
                // Stored as an int and cast back, so renumbering or reordering AppNameEnum members
                // would change which variant an already saved value means on existing installs.
                return (AppNameEnum)AppSettingsService.GetInt(nameof(CurrentAppNameEnum));
            }
            set
            {
                AppSettingsService.SetInt(nameof(CurrentAppNameEnum), (int)value);
            }
        }
        public static string CurrentAppNameText
        {
            get
            {
                return CurrentAppNameEnum.GetDescription();
            }
        }

        public static bool IsAlraFen
        {
            get
            {
                // IsAlraFen is true for the CountdownToTheMouse variant, and the
                // Show...ForCurrentApp properties near the end decide which features appear by
                // checking it.
                return CurrentAppNameEnum == AppNameEnum.CountdownToTheMouse;
            }
        }
        public static bool IsBeachCountdown
        {
            get
            {
                return CurrentAppNameEnum == AppNameEnum.CountdownToTheBeach;
            }
        }
        public static bool IsUniversalStudiosCountdown
        {
            get
            {
                return CurrentAppNameEnum == AppNameEnum.UniversalStudiosCountdown;
            }
        }
        public static bool IsCountdownToTheMouseKids
        {
            get
            {
                return CurrentAppNameEnum == AppNameEnum.CountdownToTheMouseKids;
            }
        }
        #endregion

        #region Properties We Do Not Want To Sync (but do not sync) between iOS and Android

        #endregion

        #region App Specific Properties

        /// <summary>
        /// Divides the main display's pixel size by its density to get device-independent units,
        /// e.g. 1080 px wide at density 3 gives 360. Static auto-property initializers run once, in
        /// textual order, when the class is first touched, so these values are fixed after that and
        /// IsSmallScreen depends on ScreenWidth being declared above it.
        /// </summary>
        public static double ScreenWidth { get; } = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
        public static double ScreenHeight { get; } = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density;
        /// <summary>
        /// The bound is inclusive: the 1080 px at density 3 example gives exactly 360 and counts as
        /// small, while 361 or wider does not.
        /// </summary>
        public static bool IsSmallScreen { get;  } = ScreenWidth <= 360;

        public static bool SuccessfullyConvertedSettingsToAppSettings
        {
            get
            {
                //Because Logging is not enabled for old version, I do not know if there are any users out there that still have the settings.
                //AppDownloadDate must just have been added for the new version. 3/30/2020 is the day the app was last uploaded to the maket. Initial release 3.3 is the last version uploaded with this setting not being used.

                var dtAlreadyConvertedSettingsToAppSettingsCompare = DateTime.ParseExact("03/30/2020", "MM/dd/yyyy", CultureInfo.InvariantCulture);

                if (!(AppDownloadDate < dtAlreadyConvertedSettingsToAppSettingsCompare))
                {
                    //if the App Download Date was on or after this date, there are no old settings to convert
                    return true;
                }

                // The key is a fixed literal whose spelling differs from the property name, and it
                // is what existing installs have written; changing the literal would make every
                // older install read the flag as unset again.
                return AppSettingsService.GetBool("SuccessfullyConvertedSettingsToApSettings");
            }
            set
            {
                AppSettingsService.SetBool("SuccessfullyConvertedSettingsToApSettings", value);
            }
        }
       
        public static int RewardedAdSlideshowCredits
        {
            get
            {
                // The three RewardedAd...Credits counters are plain ints with no bounds check
                // here, so keeping them from going below zero or past any cap is left to the code
                // that changes them.
                return AppSettingsService.GetInt(nameof(RewardedAdSlideshowCredits));
            }
            set
            {
                AppSettingsService.SetInt(nameof(RewardedAdSlideshowCredits), value);
            }
        }
        public static int RewardedAdDevicePhotoCredits
        {
            get
            {
                return AppSettingsService.GetInt(nameof(RewardedAdDevicePhotoCredits));
            }
            set
            {
                AppSettingsService.SetInt(nameof(RewardedAdDevicePhotoCredits), value);
            }
        }
        public static int RewardedAdPackingListCredits
        {
            get
            {
                return AppSettingsService.GetInt(nameof(RewardedAdPackingListCredits));
            }
            set
            {
                AppSettingsService.SetInt(nameof(RewardedAdPackingListCredits), value);
            }
        }
        public static bool iOSWidgetExists
        {
            get
            {
                return AppSettingsService.GetBool(nameof(iOSWidgetExists));
            }
            set
            {
                AppSettingsService.SetBool(nameof(iOSWidgetExists), value);
            }
        }

        public static bool SlideshowUnlocked
        {
            get
            {
                return AppSettingsService.GetBool(nameof(SlideshowUnlocked));
            }
            set
            {
                AppSettingsService.SetBool(nameof(SlideshowUnlocked), value);
            }
        }

        public static double DeviceFontScale
        {
            get
            {
                return AppSettingsService.GetDouble(nameof(DeviceFontScale));
            }
            set
            {
                AppSettingsService.SetDouble(nameof(DeviceFontScale), value); 
            }
        }

        public static bool EnableUserDevicePhotos
        {
            get
            {
                return true;
            }
            set
            {
                AppSettingsService.SetBool(nameof(EnableUserDevicePhotos), value);
            }
        }

        public static bool FullApp
        {
            get
            {
                return AppSettingsService.GetBool(nameof(FullApp));
            }
            set
            {
                AppSettingsService.SetBool(nameof(FullApp), value);
            }
        }

        #endregion

        #region Settings We Do Not Share Between iOS and Android

        public static List<string> MasterPhotoList
        {
            get
            {
                // Built fresh from MasterPhotos on every read, so code that needs it several times
                // should hold it in a local, as the SelectedImage getter does.
                return MasterPhotos.GetAllPhotos();
            }
        }

        public static DateTime AppDownloadDate
        {
            get
            {
                // Compared against the conversion cutoff in
                // SuccessfullyConvertedSettingsToAppSettings, so this value decides whether old
                // settings still need converting at all.
                return AppSettingsService.GetDateTime(nameof(AppDownloadDate));
            }
            set
            {
                AppSettingsService.SetDateTime(nameof(AppDownloadDate), value);
            }
        }


        public static bool FirstUseInitializationComplete
        {
            get
            {
                // Stored under the literal key "FirstUse" rather than the property name, so the
                // property can be renamed but the key string must stay as it is to keep existing
                // installs' values.
                return AppSettingsService.GetBool("FirstUse");
            }
            set
            {
                AppSettingsService.SetBool("FirstUse", value);
            }
        }

        public static bool ResetVariablesDueToUpdateComplete
        {
            get
            {
                // The key is a fixed literal unrelated to the property name; switching to a
                // different literal makes every install read false again, so the reset would run
                // once more everywhere.
                return AppSettingsService.GetBool("ResetVariables05312021");
            }
            set
            {
                AppSettingsService.SetBool("ResetVariables05312021", value);
            }
        }
        public static string DefaultImage
        {
            get
            {
                return AppSettingsService.GetString(nameof(DefaultImage));
            }
            set
            {
                AppSettingsService.SetString(nameof(DefaultImage), value);
            }
        }

        public static bool SendNotifications
        {
            get
            {
                return AppSettingsService.GetBool(nameof(SendNotifications));
            }
            set
            {
                AppSettingsService.SetBool(nameof(SendNotifications), value);
            }
        }
        public static bool SendNewBlogPostNotifications
        {
            get
            {
                return AppSettingsService.GetBool(nameof(SendNewBlogPostNotifications));
            }
            set
            {
                AppSettingsService.SetBool(nameof(SendNewBlogPostNotifications), value);
            }
        }
        public static bool SendVacationTips
        {
            get
            {
                return AppSettingsService.GetBool(nameof(SendVacationTips));
            }
            set
            {
                AppSettingsService.SetBool(nameof(SendVacationTips), value);
            }
        }
        public static bool CyteraHotel
        {
            get
            {
                return AppSettingsService.GetBool(nameof(CyteraHotel));
            }
            set
            {
                AppSettingsService.SetBool(nameof(CyteraHotel), value);
            }
        }
        public static bool CyteraWorld
        {
            get
            {
                return AppSettingsService.GetBool(nameof(CyteraWorld));
            }
            set
            {
                AppSettingsService.SetBool(nameof(CyteraWorld), value);
            }
        }
        public static bool CyteraLand
        {
            get
            {
                return AppSettingsService.GetBool(nameof(CyteraLand));
            }
            set
            {
                AppSettingsService.SetBool(nameof(CyteraLand), value);
            }
        }

        public static string DaysLeftString
        {
            get
            {
                // Only the saved text is returned here; DaysLeftCalculatedString further down
                // builds its text from DaysLeft on every read instead.
                return AppSettingsService.GetString(nameof(DaysLeftString));
            }
            set
            {
                AppSettingsService.SetString(nameof(DaysLeftString), value);
            }
        }

        public static DateTime DepartureDateSetDate
        {
            get
            {
                // Written by the DepartureDate setter with the current time whenever the departure
                // date actually changes.
                return AppSettingsService.GetDateTime(nameof(DepartureDateSetDate));
            }
            set
            {
                AppSettingsService.SetDateTime(nameof(DepartureDateSetDate), value);
            }
        }

        public static bool EnableLogging
        {
            get
            {
                return AppSettingsService.GetBool(nameof(EnableLogging));
            }
            set
            {
                AppSettingsService.SetBool(nameof(EnableLogging), value);
            }
        }

        public static TimeSpan NoNotifyStart
        {
            get
            {
                return AppSettingsService.GetTimeSpan(nameof(NoNotifyStart));
            }
            set
            {
                AppSettingsService.SetTimeSpan(nameof(NoNotifyStart), value);
            }
        }
        public static TimeSpan NoNotifyFinish
        {
            get
            {
                return AppSettingsService.GetTimeSpan(nameof(NoNotifyFinish));
            }
            set
            {
                AppSettingsService.SetTimeSpan(nameof(NoNotifyFinish), value);
            }
        }

        public static bool FirstTimeUseQuestionsAnswered
        {
            get
            {
                return AppSettingsService.GetBool(nameof(FirstTimeUseQuestionsAnswered));
            }
            set
            {
                AppSettingsService.SetBool(nameof(FirstTimeUseQuestionsAnswered), value);
            }
        }
        public static bool SentDeveloperNote
        {
            get
            {
                return AppSettingsService.GetBool(nameof(SentDeveloperNote));
            }
            set
            {
                AppSettingsService.SetBool(nameof(SentDeveloperNote), value);
            }
        }

        public static bool CheckForPastDueNotificationsOnMainPageLoad
        {
            get
            {
                return AppSettingsService.GetBool(nameof(CheckForPastDueNotificationsOnMainPageLoad));
            }
            set
            {
                AppSettingsService.SetBool(nameof(CheckForPastDueNotificationsOnMainPageLoad), value);
            }
        }

        public static bool ShowDebugPanels
        {
            get
            {
                return AppSettingsService.GetBool(nameof(ShowDebugPanels));
            }
            set
            {
                AppSettingsService.SetBool(nameof(ShowDebugPanels), value);
            }
        }

        public static DateTime LastDateCheckedForPassedDue
        {
            get
            {
                return AppSettingsService.GetDateTime(nameof(LastDateCheckedForPassedDue));
            }
            set
            {
                AppSettingsService.SetDateTime(nameof(LastDateCheckedForPassedDue), value);
            }
        }

        public static bool SlideshowEnabled
        {
            get
            {
                return AppSettingsService.GetBool(nameof(SlideshowEnabled));
            }
            set
            {
                AppSettingsService.SetBool(nameof(SlideshowEnabled), value);
            }
        }

        public static bool SelectedSlideshowIntervalChanged
        {
            get
            {
                return AppSettingsService.GetBool(nameof(SelectedSlideshowIntervalChanged));
            }
            set
            {
                AppSettingsService.SetBool(nameof(SelectedSlideshowIntervalChanged), value);
                // Every assignment, true or false, asks the widget to refresh its background
                // picture. A widget failure is ignored, so the flag is still saved.
                try
                {
                    DependencyService.Get<IUpdateWidget>().UpdateBackgroundPicture();
                }
                catch (Exception)
                {
                }
            }
        }

        public static bool EnablePushNotificationsPreRelease
        {
            get
            {
                return AppSettingsService.GetBool(nameof(EnablePushNotificationsPreRelease));
            }
            set
            {
                AppSettingsService.SetBool(nameof(EnablePushNotificationsPreRelease), value);
            }
        }

        public static bool AdTestMode
        {
            get
            {
                // The kids variant always runs ads in test mode, whatever is stored. The setter
                // still saves the value, so it takes effect again if CurrentAppNameEnum changes to
                // another variant.
                if (IsCountdownToTheMouseKids)
                {
                    return true;
                }

                return AppSettingsService.GetBool(nameof(AdTestMode));
            }
            set
            {
                AppSettingsService.SetBool(nameof(AdTestMode), value);
            }
        }

        public static bool AlreadySetPastNotificationsAfterAppSettingsChange3
        {
            get
            {
                return AppSettingsService.GetBool(nameof(AlreadySetPastNotificationsAfterAppSettingsChange3));
            }
            set
            {
                AppSettingsService.SetBool(nameof(AlreadySetPastNotificationsAfterAppSettingsChange3), value);
            }
        }

        public static bool AlreadySetPastNotificationsAfterAppSettingsChange4
        {
            get
            {
                return AppSettingsService.GetBool(nameof(AlreadySetPastNotificationsAfterAppSettingsChange4));
            }
            set
            {
                AppSettingsService.SetBool(nameof(AlreadySetPastNotificationsAfterAppSettingsChange4), value);
            }
        }

        public static string ProductId199LocalizedPrice
        {
            get
            {
                return AppSettingsService.GetString(nameof(ProductId199LocalizedPrice));
            }
            set
            {
                AppSettingsService.SetString(nameof(ProductId199LocalizedPrice), value);
            }
        }
        public static bool DebugDisregardBlogDate
        {
            get
            {
                return AppSettingsService.GetBool(nameof(DebugDisregardBlogDate));
            }
            set
            {
                AppSettingsService.SetBool(nameof(DebugDisregardBlogDate), value);
            }
        }
        public static string BlogFeedUrl
        {
            get
            {
                var url = AppSettingsService.GetString(nameof(BlogFeedUrl));
                // A blank or whitespace-only stored value falls back to the built-in feed address,
                // so setting this to an empty string restores the default.
                return string.IsNullOrWhiteSpace(url) ? "https://www.tripplanner.example/feed" : url;
            }
            set
            {
                AppSettingsService.SetString(nameof(BlogFeedUrl), value);
            }
        }

        public static bool EnablePushNotifications
        {
            get
            {
                return AppSettingsService.GetBool(nameof(EnablePushNotifications));
            }
            set
            {
                //this only clears any already sent push notifications from the device notification center (not local nor scheduled notifications)
                //          on iOS you will still want to turn this off and back on to clear already delivered push's from the notification center
                //          this is really only useful for when this gets turned off to clear already delivered push's from the device notification center
                Push.SetEnabledAsync(value);

                AppSettingsService.SetBool(nameof(EnablePushNotifications), value);
            }
        }

        #endregion

        #region Properties We Want To Sync (and do sync) between iOS and Android
        public static string SelectedSlideshowInterval
        {
            get
            {
                var interval = AppSettingsService.GetString(nameof(SelectedSlideshowInterval));
                if (string.IsNullOrWhiteSpace(interval))
                {
                    // A blank value means nothing has been chosen yet; "1 Day" is returned but not
                    // written back, so storage stays blank until the setter runs.
                    interval = "1 Day";
                }

                return interval;
            }
            set
            {
                // Setting the changed flag also runs that property's setter, which asks the widget
                // to refresh its background picture; that refresh happens before the new interval
                // string is saved on the next line.
                SelectedSlideshowIntervalChanged = true;
                AppSettingsService.SetString(nameof(SelectedSlideshowInterval), value);
            }
        }


        public static int SelectedSlideshowIntervalMinuteValue
        {
            get
            {
                // Worked out entirely by AppSettingsService; nothing is cached in this class, so
                // each read asks the service again.
                return AppSettingsService.GetMinuteValueForSelectedSlideshowInterval();
            }
        }

        public static string SelectedImagesCommaDelString
        {
            get
            {
                // Reads the same key as SelectedImages but gives back the raw comma-joined text,
                // not split and not sorted.
                return AppSettingsService.GetString(nameof(SelectedImages));
            }
        }


        //when user is altering this setting and still going back and forth between the setting page
        //     and the credit page, and multiple page.CyteraInteractivesEnteredActionEvent() instances are getting
        //     the SelectedImages is getting stale because we are storing into local memory and subsequent
        //     instances of this page when loading, will not see the value that the other instances of this use page stored
        //this stores setting value into App Settings so that will not happen
        public static List<string> SelectedImages
        {
            get
            {
                var selectedImagesString = AppSettingsService.GetString(nameof(SelectedImages));

                if (!string.IsNullOrWhiteSpace(selectedImagesString))
                {
                    // Text without a comma is treated as a single entry and returned as is.
                    // Otherwise it is split on every comma and sorted with the default string
                    // comparer. Split alone would give that same single entry, so the first branch
                    // only skips the sort. Entry names cannot contain commas, because the setter
                    // joins with them.
                    if (selectedImagesString.IndexOf(',') == -1)
                    {
                        //if there is just one take it               
                        return new List<string> { selectedImagesString };
                    }
                    else
                    {
                        //if there are multiple return as list
                        //order them the same as on the CreditsPage

                        return selectedImagesString.Split(',').OrderBy(s => s).ToList();
                    }
                }

                // Blank storage gives a new empty list, never null, so callers can enumerate the
                // result directly.
                return new List<string>();
            }
            set
            {
                // string.Join throws ArgumentNullException for a null list, so clearing the
                // selection means assigning an empty list; that stores an empty string, which the
                // getter reads back as an empty list.
                AppSettingsService.SetString(nameof(SelectedImages), string.Join(",", value));
            }
        }

        public static string AppliedThemeCardHexNumber
        {
            get
            {
                // The colour is stored without its leading '#' and the getter adds it back. The
                // setter saves exactly what it is given, so a value passed as "#1a2b3c" would read
                // back as "##1a2b3c". Blank storage gives the default "#2196f3".
                string color = AppSettingsService.GetString("AppliedThemeCardHexNumber");

                if (!string.IsNullOrWhiteSpace(color))
                {
                    color = "#" + color;
                }
                else
                {
                    color = "#2196f3";
                }
                return color;

            }
            set
            {
                AppSettingsService.SetString("AppliedThemeCardHexNumber", value);
                try
                {
                    // The widget colour refresh runs only after the new value is saved. The empty
                    // catch keeps a missing or failing widget service from turning the assignment
                    // into an error.
                    DependencyService.Get<IUpdateWidget>().UpdateWidgetColor();
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region Properties Set By Code, We do not sync between devices

        public static int ApplicationApkVersionNumber
        {
            get
            {
                // int.Parse throws FormatException when the platform build string is not a plain
                // integer, so this property only works where the build number is numeric.
                return int.Parse(VersionTracking.CurrentBuild);
            }
        }

        public static string ApplicationApkVersionNameText
        {
            get
            {
                return "Version: " + VersionTracking.CurrentVersion;
            }
        }

        public static string DaysLeftCalculatedString
        {
            get
            {
                // Recomputed from the clock on every read, so it can differ from the stored
                // DaysLeftString once the day changes.
                return "Days Left: " + DaysLeft;
            }
        }
        public static int DaysLeft
        {
            get
            {
         
                // One day is added so that the departure day itself still counts. For example,
                // with the departure at midnight three days from today and the time now at 15:00,
                // the target becomes midnight four days out, the span is 3 days 9 hours, and Days
                // is 3. On the departure day at 15:00 the span is 9 hours, so Days is 0.
                var span = (DepartureDate.AddDays(1)).Subtract(DateTime.Now);

                // TimeSpan.Days truncates toward zero, so a span of minus 15 hours still gives 0.
                // Only when more than a full day has passed since the adjusted date does Days go
                // negative and get clamped here, so DaysLeft is never below 0.
                if (span.Days < 0)
                {
                    //don't go negative
                    return 0;
                }
                else
                {
                    return span.Days;
                }
            }
        }
        public static DateTime DepartureDate
        {
            get
            {
                return AppSettingsService.GetDateTime(nameof(DepartureDate));
            }
            set
            {
                // Assigning the date it already holds does nothing: nothing is stored,
                // DepartureDateSetDate keeps its value, and no analytics, widget or notification
                // work runs.
                if (DepartureDate != value)
                {
                    AppSettingsService.SetDateTime(nameof(DepartureDate), value);

                    // Takes the time from DateTimeNow, so the recorded set time is local time.
                    DepartureDateSetDate = DateTimeNow;

                    //must be called after setting DepartureDateSetDate to set Days
                    AppSettingsService.CalcAndSetDaysLeftString();

                    // Sorts DaysLeft into ranges for analytics. Because DaysLeft is never
                    // negative, "-10" covers 0 to 10. For example, 75 falls in "51-100", 400 in
                    // "301-400" and 401 in "400+". The ranges have no gaps, so a range is always
                    // chosen.
                    var analyticsDayRange = string.Empty;
                    if (DaysLeft <= 10)
                    {
                        analyticsDayRange = "-10";
                    }
                    else if (DaysLeft >= 11 && DaysLeft <= 50)
                    {
                        analyticsDayRange = "11-50";
                    }
                    else if (DaysLeft >= 51 && DaysLeft <= 100)
                    {
                        analyticsDayRange = "51-100";
                    }
                    else if (DaysLeft >= 101 && DaysLeft <= 150)
                    {
                        analyticsDayRange = "101-150";
                    }
                    else if (DaysLeft >= 151 && DaysLeft <= 200)
                    {
                        analyticsDayRange = "151-200";
                    }
                    else if (DaysLeft >= 201 && DaysLeft <= 300)
                    {
                        analyticsDayRange = "201-300";
                    }
                    else if (DaysLeft >= 301 && DaysLeft <= 400)
                    {
                        analyticsDayRange = "301-400";
                    }
                    else if (DaysLeft >= 401)
                    {
                        analyticsDayRange = "400+";
                    }

                    try
                    {
                        var analyticsEventProperties = new Dictionary<string, string>()
                        {
                            { "Days Left", analyticsDayRange }
                        };

                        Analytics.TrackEvent("Date Set Days Left", analyticsEventProperties);

                        // The property key is month-year and the value is month-day-year, both
                        // built from unpadded ints. Every departure in the same month and year
                        // therefore shares one key, and the full date is carried only in the
                        // value.
                        var analyticsEventPropertiesDate = new Dictionary<string, string>
                        {
                            { DepartureDate.Month.ToString() + "-" + DepartureDate.Year.ToString(), DepartureDate.Month.ToString() + "-" + DepartureDate.Day + "-" + DepartureDate.Year.ToString()  } //because we just want how many times they set this month and year, if we wanted stats also on the day, we could send it
                        };

                        Analytics.TrackEvent("Date Set DepartureDate", analyticsEventPropertiesDate);
                    }
                    catch (Exception)
                    {
                        // A failure while building or sending either event is reported as this one
                        // generic event; the second event is skipped if the first call throws.
                        Analytics.TrackEvent("Something did not work");
                    }

                    //These both have to be covered inside of the try catch bc they do not exist on startup and also many other reasons

                    try
                    {
                        // The widget's days count, the notification reset and the
                        // past-notification check run in this order, after the new date and
                        // days-left text are saved. An exception skips whichever calls come after
                        // it in the block, and the empty catch keeps the setter from throwing.
                        DependencyService.Get<IUpdateWidget>().UpdateDaysLeft();
                        DependencyService.Get<INotificationHelper>().ResetNotificationsDependency();
                        NotificationAppService.GetPastNotifications();
                    }
                    catch (Exception)
                    {

                    }
                }

            }
        }        

        public static string SelectedImage
        {
            get
            {
                // Read once into a local, so the master list is built only one time for each call
                // of this getter.
                var allMasterPhotos = MasterPhotoList;
                var selectedImage = AppSettingsService.GetString(nameof(SelectedImage));

                // A stored name is used only when it is non-blank and still in the master list.
                // Otherwise the first master photo is returned, or null when the master list is
                // empty.
                if (!string.IsNullOrWhiteSpace(selectedImage) && allMasterPhotos.Contains(selectedImage))
                {
                    return selectedImage;
                }

                //return the first photo in the list
                return allMasterPhotos.FirstOrDefault();
            }
            set
            {
                // Saved as given, with no check against the master list; the getter applies that
                // check when the value is read.
                AppSettingsService.SetString(nameof(SelectedImage), value);

                try
                {
                    DependencyService.Get<IUpdateWidget>().UpdateBackgroundPicture();
                }
                catch (Exception)
                {
                }
            }
        }

        public static List<string> UnlockedImages
        {
            get
            {
                var unlockedImagesString = AppSettingsService.GetString(nameof(UnlockedImages));

                if (!string.IsNullOrWhiteSpace(unlockedImagesString))
                {
                    // Unlike SelectedImages, the split entries are not sorted, so they come back
                    // in stored order.
                    return unlockedImagesString.Split(',').ToList();
                }

                //if we get to a point where we must initialze the unlocked images, add any free images that came with the application
                var freePhotos = MasterPhotos.GetCurrentAppFreePhotos();

                // The first read from empty storage writes the current app's free photos back as
                // the starting unlocked set. Later reads then take the split branch, so this
                // getter changes stored state.
                AppSettingsService.SetString(nameof(UnlockedImages), string.Join(",", freePhotos));

                return freePhotos;

            }
            set
            {
                // Joined with commas, the same way SelectedImages is; a null list makes
                // string.Join throw, and names containing commas would be split apart on the next
                // read.
                AppSettingsService.SetString(nameof(UnlockedImages), string.Join(",", value));
            }
        }

        public static bool IsOutOfUSATestMode
        {
            get
            {
                return AppSettingsService.GetBool(nameof(IsOutOfUSATestMode));
            }
            set
            {
                AppSettingsService.SetBool(nameof(IsOutOfUSATestMode), value);
            }
        }
        public static DateTime DateTimeNow
        {
            get
            {
                // Local time, not UTC. The DepartureDate setter takes its timestamp from here, but
                // DaysLeft reads DateTime.Now directly.
                return DateTime.Now;
            }
        }

        public static List<string> IosNotificationsToDeliverInApp
        {
            get
            {
                // With nothing stored, this getter returns val, which is still null. Callers must
                // check for null before using the result, unlike SelectedImages, which returns an
                // empty list.
                List<string> val = default;
                var valString = AppSettingsService.GetString(nameof(IosNotificationsToDeliverInApp));

                if (!string.IsNullOrWhiteSpace(valString))
                {
                    // Stored entries are split on commas and sorted with the default string
                    // comparer, so the order they were saved in is not kept.
                    return valString.Split(',').OrderBy(s => s).ToList();
                }

                return val;
            }
            set
            {
                AppSettingsService.SetString(nameof(IosNotificationsToDeliverInApp), string.Join(",", value));
            }
        }

        public static bool ShowCyteraNewsForCurrentApp
        {
            get
            {
                // This feature and the two that follow are shown only in the CountdownToTheMouse
                // variant.
                return (IsAlraFen);
            }
        }

        public static bool ShowPlanningResourcesForCurrentApp
        {
            get
            {
                return (IsAlraFen);
            }
        }

        public static bool ShowTriviaForCurrentApp
        {
            get
            {
                return (IsAlraFen);
            }
        }

        public static bool ShowSlideshowForCurrentApp
        {
            get
            {
                // The exact opposite of the three checks above, so every variant shows either
                // those three features or the slideshow, never both and never neither.
                return (!IsAlraFen);
            }
        }
       
        public static bool HideTriviaNewBadge
        {
            get
            {
                return AppSettingsService.GetBool(nameof(HideTriviaNewBadge));
            }
            set
            {
                AppSettingsService.SetBool(nameof(HideTriviaNewBadge), value);
            }
        }


        public static string AppCenterSecretAndroid
        {
            get
            {
                // Chooses the Android App Center key for the current variant; the kids variant and
                // any enum value not listed return an empty string.
                switch (CurrentAppNameEnum)
                {
                    case AppNameEnum.CountdownToTheMouse:
                        return "APPCENTER_SECRET_ANDROID_MOUSE";
                    case AppNameEnum.CountdownToTheBeach:
                        return "APPCENTER_SECRET_ANDROID_BEACH";
                    case AppNameEnum.CountdownToTheMouseKids:
                        return ""; 
                    case AppNameEnum.UniversalStudiosCountdown:
                        return "APPCENTER_SECRET_ANDROID_STUDIOS";
                    default:
                        return "";
                }
            }
        }
        public static string AppCenterSecretIos
        {
            get
            {
                // Only CountdownToTheMouse has an iOS App Center key here; every other variant,
                // and any value not listed, returns an empty string.
                switch (CurrentAppNameEnum)
                {
                    case AppNameEnum.CountdownToTheMouse:
                        return "APPCENTER_SECRET_IOS_MOUSE";
                    case AppNameEnum.CountdownToTheBeach:
                        return "";
                    case AppNameEnum.CountdownToTheMouseKids:
                        return "";
                    case AppNameEnum.UniversalStudiosCountdown:
                        return "";
                    default:
                        return "";
                }
            }
        }
        #endregion
    }
}
