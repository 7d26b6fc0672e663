/*
 * Exposes app-wide settings as static properties. Most of them read and write a value through
 * AppSettingsService under a fixed string key equal to the property name, so renaming a key here
 * loses the values saved under the old one. The rest derive from those values, from
 * Xamarin.Essentials version tracking, or from the main display.
 */
using CyteraTrivia.Services;
using Xamarin.Essentials;
using System;


namespace CyteraTrivia.Models
{
    public static class AppSettings
    {
        public static bool RunningWithinCountdown
        {

            get { return AppSettingsService.GetBool("RunningWithinCountdown"); }
            set { AppSettingsService.SetBool("RunningWithinCountdown", value); }
        }
        public static bool ShrinkDisplay
        {

            get { return AppSettingsService.GetBool("ShrinkDisplay"); }
            set { AppSettingsService.SetBool("ShrinkDisplay", value); }
        }

        /// <summary>
        /// Worked out on each read, so it follows RunningWithinCountdown and needs no storage of
        /// its own.
        /// </summary>
        public static string CurrentAppNameText
        {
            get
            {
                if (RunningWithinCountdown)
                {
                    return "Trivia In App";
                }
                else
                {
                    return "Trivia";
                }
            }
        }

        public static double DeviceFontScale
        {

            get { return AppSettingsService.GetDouble("DeviceFontScale"); }
            set { AppSettingsService.SetDouble("DeviceFontScale", value); }
        }


        public static DateTime AppDownloadDate
        {
            get { return AppSettingsService.GetDateTime("AppDownloadDate"); }
            set { AppSettingsService.SetDateTime("AppDownloadDate", value); }
        }



        public static bool AdTestMode { get { return AppSettingsService.GetBool("AdTestMode"); } set { AppSettingsService.SetBool("AdTestMode", value); } }
        public static bool TestRewardedAdAtEndOfTrivia { get { return AppSettingsService.GetBool("TestRewardedAdAtEndOfTrivia"); } set { AppSettingsService.SetBool("TestRewardedAdAtEndOfTrivia", value); } }

        /// <summary>
        /// int.Parse throws FormatException if the build string is not a plain integer such as
        /// "12".
        /// </summary>
        public static int ApplicationApkVersionNumber { get { return int.Parse(VersionTracking.CurrentBuild); } }
        public static string ApplicationApkVersionNameText { get { return "Version: " + VersionTracking.CurrentVersion; } }
        public static bool PreviouslyOpenedTriviaInCountdown { get { return AppSettingsService.GetBool("PreviouslyOpenedTriviaInCountdown"); } set { AppSettingsService.SetBool("PreviouslyOpenedTriviaInCountdown", value); } }
        public static bool IsOutOfUSATestMode { get { return AppSettingsService.GetBool("IsOutOfUSATestMode"); } set { AppSettingsService.SetBool("IsOutOfUSATestMode", value); } }


        public static bool FullApp { get { return AppSettingsService.GetBool("FullApp"); } set { AppSettingsService.SetBool("FullApp", value); } }


        public static string AppCenterSecretAndroid
        {
            get
            {
                return "";
            }
        }

        public static string AppCenterSecretIos
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Static initializers run once, when the class is first used, so these values keep the
        /// display size from that moment and do not follow later rotation. Pixels are divided by
        /// density to get device-independent units, so 1080 px at density 3 gives 360.
        /// </summary>
        public static double ScreenWidth { get; } = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
        public static double ScreenHeight { get; } = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density;

        /// <summary>
        /// The bound is inclusive, so the 360-unit width above counts as small.
        /// </summary>
        public static bool IsSmallScreen { get; } = ScreenWidth <= 360;

    }

}
