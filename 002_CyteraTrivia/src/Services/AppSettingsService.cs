/*
 * Typed reads and writes of device preferences through Xamarin.Essentials Preferences, keyed by a
 * property name. Each getter supplies a default for a missing key: 0, 0d, false, an empty string
 * or, for DateTime, the current time. Nullable dates are kept by removing the key for null and
 * reading a fixed sentinel date back as null. TimeSpan values are stored as a double count of
 * minutes.
 */
using System;
using System.Globalization;
using CyteraTrivia.Models;
using Xamarin.Essentials;

namespace CyteraTrivia.Services
{
    //you can store and get only the following data types in/from the device
    public static class AppSettingsService
    {
        public static void InitializeSettingIfFirstUse()
        {
            // The download date is written only on the very first launch and kept afterwards.
            if (VersionTracking.IsFirstLaunchEver)
            {
                AppSettings.AppDownloadDate = DateTime.Now;
            }
        }

        //Int
        public static int GetInt(string propertyName) => Preferences.Get(propertyName, 0);
        public static void SetInt(string propertyName, int value) => Preferences.Set(propertyName, value);


        //Double
        public static double GetDouble(string propertyName) => Preferences.Get(propertyName, 0d);
        public static void SetDouble(string propertyName, double value) => Preferences.Set(propertyName, value);


        //Boolean
        public static bool GetBool(string propertyName) => Preferences.Get(propertyName, false);
        public static void SetBool(string propertyName, bool value) => Preferences.Set(propertyName, value);


        //String
        public static string GetString(string propertyName) => Preferences.Get(propertyName, "");
        public static void SetString(string propertyName, string value) => Preferences.Set(propertyName, value);
        public static void RemovePreferences(string propertyName) => Preferences.Remove(propertyName);


        //DateTime
        public static DateTime GetDateTime(string propertyName) => Preferences.Get(propertyName, DateTime.Now);
        public static void SetDateTime(string propertyName, DateTime value) => Preferences.Set(propertyName, value);

        //Nullable DateTime
        public static DateTime? GetNullableDateTime(string propertyName)
        {
            // When the key is absent, the fixed date is returned as the fallback, and the
            // comparison below turns it into null; a stored value equal to that date also reads
            // back as null.
            var retvalue = Preferences.Get(propertyName, DateTime.ParseExact("11/01/2011", "MM/dd/yyyy", CultureInfo.InvariantCulture));
            if (retvalue == DateTime.ParseExact("11/01/2011", "MM/dd/yyyy", CultureInfo.InvariantCulture))
            {
                return null;
            }

            return retvalue;
        }
        /// <summary>
        /// Null is stored as an absent key, which makes GetNullableDateTime fall back to the
        /// sentinel and return null.
        /// </summary>
        public static void SetNullableDateTime(string propertyName, DateTime? value)
        {
            if (value == null)
            {
                Preferences.Remove(propertyName);
            }
            else
            {
                Preferences.Set(propertyName, (DateTime)value);
            }
        }


        //TimeSpan
        public static TimeSpan GetTimeSpan(string propertyName) => TimeSpan.FromMinutes(Preferences.Get(propertyName, 0d));
        /// <summary>
        /// Only TotalMinutes is kept, so 90 seconds is stored as 1.5 and rebuilt with
        /// TimeSpan.FromMinutes(1.5).
        /// </summary>
        public static void SetTimeSpan(string propertyName, TimeSpan value) => Preferences.Set(propertyName, value.TotalMinutes);
    }
}
