/*
 * Exposes the app's stored settings as instance properties by forwarding each get and set to the
 * static AppSettings, and keeps no state of its own. Reads return whatever AppSettings holds at
 * that moment, and writes go straight to AppSettings. Properties declared with only an arrow
 * getter are read-only here, including the app-identity flags, the days-left values and the
 * per-app feature switches. MasterPhotoList is the one member that reads from MasterPhotos instead
 * of AppSettings.
 */
namespace AlraFen.Models
{
    using AlraFen.Enums;
    using AlraFen.Images;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// All state is static in AppSettings, so every instance of this model sees the same values,
    /// and a change made through one shows up in the others.
    /// </summary>
    public class AppSettingsModel
    {
        /// <summary>
        /// The app selection can be written, while the Is... flags below only read and cannot be
        /// set through this model.
        /// </summary>
        public AppNameEnum CurrentAppNameEnum { get => AppSettings.CurrentAppNameEnum; set => AppSettings.CurrentAppNameEnum = value; }
        public string CurrentAppNameText => AppSettings.CurrentAppNameText;
        public bool IsAlraFen => AppSettings.IsAlraFen;
        public bool IsBeachCountdown => AppSettings.IsBeachCountdown;
        public bool IsUniversalStudiosCountdown => AppSettings.IsUniversalStudiosCountdown;
        public bool IsCountdownToTheMouseKids => AppSettings.IsCountdownToTheMouseKids;
        /// <summary>
        /// There is no range check here, so any value a caller sets is handed to AppSettings
        /// unchanged.
        /// </summary>
        public int RewardedAdSlideshowCredits { get => AppSettings.RewardedAdSlideshowCredits; set => AppSettings.RewardedAdSlideshowCredits = value; }
        public bool SlideshowUnlocked { get => AppSettings.SlideshowUnlocked; set { AppSettings.SlideshowUnlocked = value; } }
        public bool EnableUserDevicePhotos { get => AppSettings.EnableUserDevicePhotos; set { AppSettings.EnableUserDevicePhotos = value; } }
        public bool FullApp { get => AppSettings.FullApp; set { AppSettings.FullApp = value; } }
        /// <summary>
        /// Calls MasterPhotos.GetAllPhotos on every read, so each access makes a fresh call and
        /// this model keeps no cached copy.
        /// </summary>
        public List<string> MasterPhotoList { get => MasterPhotos.GetAllPhotos(); }
        public DateTime AppDownloadDate { get => AppSettings.AppDownloadDate; set { AppSettings.AppDownloadDate = value; } }
        public bool FirstUseInitializationComplete { get => AppSettings.FirstUseInitializationComplete; set { AppSettings.FirstUseInitializationComplete = value; } }
        public bool ResetVariablesDueToUpdateComplete { get => AppSettings.ResetVariablesDueToUpdateComplete; set { AppSettings.ResetVariablesDueToUpdateComplete = value; } }
        public string DefaultImage { get => AppSettings.DefaultImage; set { AppSettings.DefaultImage = value; } }
        public bool SendNotifications { get => AppSettings.SendNotifications; set { AppSettings.SendNotifications = value; } }
        public bool SendNewBlogPostNotifications { get => AppSettings.SendNewBlogPostNotifications; set { AppSettings.SendNewBlogPostNotifications = value; } }
        public bool SendVacationTips { get => AppSettings.SendVacationTips; set { AppSettings.SendVacationTips = value; } }
        public bool CyteraHotel { get => AppSettings.CyteraHotel; set { AppSettings.CyteraHotel = value; } }
        public bool CyteraWorld { get => AppSettings.CyteraWorld; set { AppSettings.CyteraWorld = value; } }
        public bool CyteraLand { get => AppSettings.CyteraLand; set { AppSettings.CyteraLand = value; } }
        public string DaysLeftString { get => AppSettings.DaysLeftString; set { AppSettings.DaysLeftString = value; } }
        public DateTime DepartureDateSetDate { get => AppSettings.DepartureDateSetDate; set { AppSettings.DepartureDateSetDate = value; } }
        public bool EnableLogging { get => AppSettings.EnableLogging; set { AppSettings.EnableLogging = value; } }
        /// <summary>
        /// NoNotifyStart and NoNotifyFinish are kept as TimeSpan values and passed through
        /// unchanged.
        /// </summary>
        public TimeSpan NoNotifyStart { get => AppSettings.NoNotifyStart; set { AppSettings.NoNotifyStart = value; } }
        public TimeSpan NoNotifyFinish { get => AppSettings.NoNotifyFinish; set { AppSettings.NoNotifyFinish = value; } }
        public bool FirstTimeUseQuestionsAnswered { get => AppSettings.FirstTimeUseQuestionsAnswered; set { AppSettings.FirstTimeUseQuestionsAnswered = value; } }
        public bool CheckForPastDueNotificationsOnMainPageLoad { get => AppSettings.CheckForPastDueNotificationsOnMainPageLoad; set { AppSettings.CheckForPastDueNotificationsOnMainPageLoad = value; } }
        public bool ShowDebugPanels { get => AppSettings.ShowDebugPanels; set { AppSettings.ShowDebugPanels = value; } }
        public DateTime LastDateCheckedForPassedDue { get => AppSettings.LastDateCheckedForPassedDue; set { AppSettings.LastDateCheckedForPassedDue = value; } }
        public bool SlideshowEnabled { get => AppSettings.SlideshowEnabled; set { AppSettings.SlideshowEnabled = value; } }
        public bool SelectedSlideshowIntervalChanged { get => AppSettings.SelectedSlideshowIntervalChanged; set { AppSettings.SelectedSlideshowIntervalChanged = value; } }
        public bool EnablePushNotificationsPreRelease { get => AppSettings.EnablePushNotificationsPreRelease; set { AppSettings.EnablePushNotificationsPreRelease = value; } }
        public bool AdTestMode { get => AppSettings.AdTestMode; set { AppSettings.AdTestMode = value; } }
        public bool EnablePushNotifications { get => AppSettings.EnablePushNotifications; set { AppSettings.EnablePushNotifications = value; } }
        /// <summary>
        /// SelectedSlideshowIntervalMinuteValue on the next line has no setter here; it is read
        /// from AppSettings alongside this stored interval text.
        /// </summary>
        public string SelectedSlideshowInterval { get => AppSettings.SelectedSlideshowInterval; set { AppSettings.SelectedSlideshowInterval = value; } }
        public int SelectedSlideshowIntervalMinuteValue => AppSettings.SelectedSlideshowIntervalMinuteValue;
        /// <summary>
        /// Setting the property hands the list to AppSettings, so assign the whole list through
        /// this setter to store a change.
        /// </summary>
        public List<string> SelectedImages { get => AppSettings.SelectedImages; set { AppSettings.SelectedImages = value; } }
        public string AppliedThemeCardHexNumber { get => AppSettings.AppliedThemeCardHexNumber; set { AppSettings.AppliedThemeCardHexNumber = value; } }
        /// <summary>
        /// The version number and version name are read-only and come straight from AppSettings.
        /// </summary>
        public int ApplicationApkVersionNumber => AppSettings.ApplicationApkVersionNumber;
        public string ApplicationApkVersionNameText => AppSettings.ApplicationApkVersionNameText;
        /// <summary>
        /// DaysLeftCalculatedString and DaysLeft are read-only here, unlike DaysLeftString above,
        /// which has a setter.
        /// </summary>
        public string DaysLeftCalculatedString => AppSettings.DaysLeftCalculatedString;
        public int DaysLeft => AppSettings.DaysLeft;
        public DateTime DepartureDate { get => AppSettings.DepartureDate; set { AppSettings.DepartureDate = value; } }
        public string SelectedImage { get => AppSettings.SelectedImage; set { AppSettings.SelectedImage = value; } }
        public List<string> UnlockedImages { get => AppSettings.UnlockedImages; set { AppSettings.UnlockedImages = value; } }
        public bool IsOutOfUSATestMode { get => AppSettings.IsOutOfUSATestMode; set { AppSettings.IsOutOfUSATestMode = value; } }
        /// <summary>
        /// This is the only static member, so it is reached through the type rather than through an
        /// instance.
        /// </summary>
        public static DateTime DateTimeNow => AppSettings.DateTimeNow;
        public string ProductId199LocalizedPrice { get => AppSettings.ProductId199LocalizedPrice; set { AppSettings.ProductId199LocalizedPrice = value; } }
        public bool DebugDisregardBlogDate { get => AppSettings.DebugDisregardBlogDate; set { AppSettings.DebugDisregardBlogDate = value; } }
        /// <summary>
        /// These per-app switches have only getters, so screens can read which features apply to
        /// the current app but cannot change them through this model.
        /// </summary>
        public bool ShowCyteraNewsForCurrentApp => AppSettings.ShowCyteraNewsForCurrentApp;
        public bool ShowPlanningResourcesForCurrentApp => AppSettings.ShowPlanningResourcesForCurrentApp;
        public bool ShowTriviaForCurrentApp => AppSettings.ShowTriviaForCurrentApp;
        public bool ShowSlideshowForCurrentApp => AppSettings.ShowSlideshowForCurrentApp;
        public bool HideTriviaNewBadge => AppSettings.HideTriviaNewBadge;
    }
}
