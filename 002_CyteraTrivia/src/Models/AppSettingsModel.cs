/*
 * Instance wrapper whose properties forward every get and set to the static AppSettings. An
 * instance therefore reads and writes the same stored values as static callers.
 */
using CyteraTrivia.Services;
using System;


namespace CyteraTrivia.Models
{
    public class AppSettingsModel
    {

        /// <summary>
        /// The class raises no PropertyChanged, so bound views do not see changes made elsewhere
        /// until they read the value again.
        /// </summary>
        public bool RunningWithinCountdown { get { return AppSettings.RunningWithinCountdown; } set { AppSettings.RunningWithinCountdown = value; } }
        public bool ShrinkDisplay { get { return AppSettings.ShrinkDisplay; } set { AppSettings.ShrinkDisplay = value; } }
        public DateTime AppDownloadDate { get { return AppSettings.AppDownloadDate; } set { AppSettings.AppDownloadDate = value; } }
        public bool AdTestMode { get { return AppSettings.AdTestMode; } set { AppSettings.AdTestMode = value; } }
        public bool TestRewardedAdAtEndOfTrivia { get { return AppSettings.TestRewardedAdAtEndOfTrivia; } set { AppSettings.TestRewardedAdAtEndOfTrivia = value; } }
        /// <summary>
        /// Read-only, as in AppSettings, because both come from version tracking.
        /// </summary>
        public int ApplicationApkVersionNumber { get { return AppSettings.ApplicationApkVersionNumber; } }
        public string ApplicationApkVersionNameText { get { return AppSettings.ApplicationApkVersionNameText; } }
        public bool IsOutOfUSATestMode { get { return AppSettings.IsOutOfUSATestMode; } set { AppSettings.IsOutOfUSATestMode = value; } }

    }
}
