using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AlraFen.Images;
using AlraFen.Models;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlraFen.Services
{
    /// <summary>
    /// Static wrapper over Xamarin.Essentials Preferences and AppSettings. Getters return a type
    /// default when a key is missing: 0, false, "" or the current time.
    /// </summary>
    public static class AppSettingsService
    {
        #region App Lifecycle & Logging
        /// <summary>
        /// When the app is first installed, initialize default settings to custom values. This can later be overridden by user.
        /// </summary>
        public static void InitializeSettingIfFirstUse()
        {
            if (!AppSettings.FirstUseInitializationComplete)
            {
                // The download date is recorded on first use and is compared later against fixed
                // dates in ResetVariablesDueToUpdate.
                AppSettings.AppDownloadDate = DateTime.Now;
                AppSettings.CyteraWorld = true;
                // The quiet window runs from 9:00 PM to 8:00 AM and crosses midnight, so start is
                // later than finish.
                AppSettings.NoNotifyStart = DateTime.Parse("9:00 PM").TimeOfDay;
                AppSettings.NoNotifyFinish = DateTime.Parse("8:00 AM").TimeOfDay;
                AppSettings.CyteraHotel = true;
                AppSettings.SendNotifications = false;
                AppSettings.SendVacationTips = false;
                // Default and selected image start on the same name that the slideshow falls back
                // to on a blank entry.
                AppSettings.DefaultImage = "img_004";
                AppSettings.SelectedImage = "img_004";
                // Must match one of the strings handled in
                // GetMinuteValueForSelectedSlideshowInterval, or it falls to the default.
                AppSettings.SelectedSlideshowInterval = "1 Day";
                // Set inside the block so these defaults are written only once. Later calls leave
                // user changes alone.
                AppSettings.FirstUseInitializationComplete = true;
                AppSettings.ProductId199LocalizedPrice = "$1.99";
                AppSettings.SendNewBlogPostNotifications = true;
            }
        }

        /// <summary>
        /// When app updated, reset variables that might have changed due to new photos being added.
        /// </summary>
        public static void ResetVariablesDueToUpdate()
        {
            // If this is the first launch for the current updated version then determine if we previously had any "pro only" images set... if so remove them (we don't want free users viewing pro only photos)
            if (VersionTracking.IsFirstLaunchForCurrentVersion)
            {
                // Only free users are checked. If any stored unlocked name is no longer in
                // MasterPhotos.AppPhotos, the whole unlocked list is replaced with AppPhotos.
                if (AppSettings.FullApp == false)
                {
                    //Grab all of the unlocked images into one nice string
                    string unlockedImages = AppSettingsService.GetString("UnlockedImages");
                    //lets be sure we have something in the slection to check against, else this is not needed...
                    if (!string.IsNullOrWhiteSpace(unlockedImages))
                    {
                        // Split keeps empty entries, so "a,,b" yields an empty name that is then
                        // checked like any other.
                        List<string> separatedUnlockedImages = unlockedImages.Split(',').ToList();
                        foreach (string photoName in separatedUnlockedImages.ToList())
                        {
                            if (MasterPhotos.AppPhotos.Contains(photoName) == false)
                                AppSettings.UnlockedImages = MasterPhotos.AppPhotos; //out of sync so let's just default this back to ALL app photos.
                        }
                    }
                }
            }

            //To load these new changes we need to touch a setting so the setter is triggered, because out of the box we really don't have a hook into app updating.
            if (AppSettings.ResetVariablesDueToUpdateComplete == false)
            {
                //Check if app downloaded before this date, and if so, let's clear out.
                if (AppSettings.AppDownloadDate < DateTime.ParseExact("02/01/2020", "MM/dd/yyyy", CultureInfo.InvariantCulture))
                {
                    ClearOutOldPhotos();
                }

                //Check if app downloaded before this date, and if so, let's default New Blog notifications to true.
                if (AppSettings.AppDownloadDate <  DateTime.ParseExact("03/02/2021", "MM/dd/yyyy", CultureInfo.InvariantCulture))
                {
                    AppSettings.SendNewBlogPostNotifications = true;
                }

                //Check if app downloaded before this date, and if so, allow Expo photo for Free users
                if (AppSettings.FullApp == false && AppSettings.AppDownloadDate < DateTime.ParseExact("06/15/2021", "MM/dd/yyyy", null) && !AppSettings.UnlockedImages.Contains("img_022"))
                {
                    // Reassigning the list goes through the setter so the added "img_022" is
                    // stored.
                    List<string> limited = AppSettings.UnlockedImages;
                    limited.Add("img_022");
                    AppSettings.UnlockedImages = limited;
                }

                // Set last so that every date check above runs only once per install, even across
                // later updates.
                AppSettings.ResetVariablesDueToUpdateComplete = true;
            }

            // Android has sports banners / i.e click a New Blog Post link, since there's no navigation in iOS app, we need notifications on to catch that
            if (Device.RuntimePlatform == "iOS")
            {
                // Runs on every call on iOS, so a user's choice to turn this off is overwritten
                // each time this method runs.
                AppSettings.SendNewBlogPostNotifications = true;

                // Same for iOS / no click events, min slide shows aren't deployed easily on iOS
                if (AppSettings.SelectedSlideshowInterval == "1 Min" || AppSettings.SelectedSlideshowInterval == "5 Min")
                {
                    // "1 Min" and "5 Min" are moved to "15 Min" on iOS on every call, not just
                    // after an update.
                    AppSettings.SelectedSlideshowInterval = "15 Min";
                }
            }
        }

        /// <summary>
        /// Trigger that can be called anytime as needed for initial upgrade of settings to new format (Xamarin Essentials)
        /// </summary>
        public static void ConvertOldStuffToNewStuff()
        {
            // Safe to call repeatedly only as far as ConvertSettingsToAppSettings allows. This
            // method adds no guard of its own.
            SettingsService.ConvertSettingsToAppSettings();
        }

        /// <summary>
        /// Remove from the photos that are set on the device, if they appear to be some of the old DH photos.
        /// </summary>
        public static void ClearOutOldPhotos()
        {
            // Nothing is filtered while the slideshow is off, so a stale selection can remain
            // until it is turned on and this runs again.
            if (AppSettings.SlideshowEnabled == true)
            {
                var currentPhotoList = AppSettings.SelectedImages;
                var masterPhotoList = AppSettings.MasterPhotoList;
                List<string> updatedPhotoList = new List<string>();

                //Remove from the photogrid, if they appear to be some of the old DH photos.
                foreach (string photo in currentPhotoList)
                {
                    // Keeps the original order of the user's selection and any duplicates it
                    // contains.
                    if (masterPhotoList.Contains(photo))
                    {
                        updatedPhotoList.Add(photo);
                    }
                }

                //Safegauard, in event we removed all photos, then default to first photo in master list.
                if (updatedPhotoList.Count <= 0)
                {
                    // Requires MasterPhotoList to hold at least one name so the selection is never
                    // left empty.
                    updatedPhotoList.Add(masterPhotoList.First());
                }

                AppSettings.SelectedImages = updatedPhotoList;
            }
        }

        /// <summary>
        /// Prepend a timestamped message to the stored log when logging is enabled.
        /// </summary>
        /// <param name="logMessage"></param>
        public static void WriteLog(string logMessage)
        {
            if (AppSettings.EnableLogging == true)
            {
                var localLog = GetString("logs");
                // New entries go first, so the log reads newest to oldest, e.g. "<time>: LOG
                // started" followed by the earlier text. The stored string grows with every call
                // while logging is on.
                SetString("logs", DateTime.Now.ToLocalTime() + ": LOG " + logMessage + Environment.NewLine + localLog);
            }
        }
        #endregion

        #region Preferences - Set / Get     https://docs.microsoft.com/en-us/xamarin/essentials/preferences?tabs=android
        /// <summary>
        /// Get the stored value for a key, or default if doesnt exist
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static int GetInt(string propertyName)
        {
            // Preferences.Get returns the given default when the key is absent, so 0 cannot be
            // told apart from "never set".
            return Preferences.Get(propertyName, default(int));
        }

        /// <summary>
        /// Set a key to a value
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        public static void SetInt(string propertyName, int value)
        {
            Preferences.Set(propertyName, value);
        }

        /// <summary>
        /// Get the stored value for a key, or default if doesnt exist
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static double GetDouble(string propertyName)
        {
            return Preferences.Get(propertyName, default(double));
        }

        /// <summary>
        /// Set a key to a value
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        public static void SetDouble(string propertyName, double value)
        {
            Preferences.Set(propertyName, value);
        }

        /// <summary>
        /// Get the stored value for a key, or default if doesnt exist
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static bool GetBool(string propertyName)
        {
            return Preferences.Get(propertyName, default(bool));
        }

        /// <summary>
        /// Set a key to a value
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        public static void SetBool(string propertyName, bool value)
        {
            Preferences.Set(propertyName, value);
        }

        /// <summary>
        /// Get the stored value for a key, or default if doesnt exist
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static string GetString(string propertyName)
        {
            // An empty string means either a missing key or a stored empty value.
            return Preferences.Get(propertyName, "");
        }

        /// <summary>
        /// Set a key to a value
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        public static void SetString(string propertyName, string value)
        {
            Preferences.Set(propertyName, value);
        }

        /// <summary>
        /// Remove the preference
        /// </summary>
        /// <param name="propertyName"></param>
        public static void RemovePreferences(string propertyName)
        {
            Preferences.Remove(propertyName);
        }

        /// <summary>
        /// Get the stored value for a key, or default if doesnt exist
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static DateTime GetDateTime(string propertyName)
        {
            // A missing key yields the current time, not a fixed default, so two reads of an unset
            // key can differ.
            return Preferences.Get(propertyName, DateTime.Now);
        }

        /// <summary>
        /// Set a key to a value
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        public static void SetDateTime(string propertyName, DateTime value)
        {
            Preferences.Set(propertyName, value);
        }

        /// <summary>
        /// Get the stored value for a key, or default if doesnt exist
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static DateTime? GetNullableDateTime(string propertyName)
        {
            // The fixed date acts as a marker for "no value stored". A missing key returns it, and
            // it maps back to null. A real date equal to it would also read back as null.
            var temp = Preferences.Get(propertyName, DateTime.ParseExact("11/01/2011", "MM/dd/yyyy", CultureInfo.InvariantCulture));
            if (temp == DateTime.ParseExact("11/01/2011", "MM/dd/yyyy", CultureInfo.InvariantCulture))
            {
                return null;
            }
                
            else
                return temp;
        }

        /// <summary>
        /// Set a key to a value
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        public static void SetNullableDateTime(string propertyName, DateTime? value)
        {
            // Removing the key rather than storing a date lets GetNullableDateTime fall back to
            // its marker date and return null.
            if (value == null)
                Preferences.Remove(propertyName);
            else
                Preferences.Set(propertyName, (DateTime)value);
        }

        /// <summary>
        /// Get the stored value for a key, or default if doesnt exist
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static TimeSpan GetTimeSpan(string propertyName)
        {
            // TimeSpans are stored as a double of total minutes. For example, 9:00 PM is stored as
            // 1260 and a missing key reads back as TimeSpan.Zero.
            var temp = Preferences.Get(propertyName, 0d);
            return TimeSpan.FromMinutes(temp);
        }

        /// <summary>
        /// Set a key to a value
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        public static void SetTimeSpan(string propertyName, TimeSpan value)
        {
            // Stored as TotalMinutes to match GetTimeSpan. Any precision finer than the double
            // holds is lost.
            Preferences.Set(propertyName, value.TotalMinutes);
        }
        #endregion

        #region Publicly Accessible Calls

        /// <summary>
        /// FOR TRIGGERING PURPOSES, set the display variable to equal whatever the calculated variable shows.
        /// </summary>        
        public static void CalcAndSetDaysLeftString()
        {
            // Assigning the calculated string to the display property makes its setter run, which
            // is the point of this call.
            AppSettings.DaysLeftString = AppSettings.DaysLeftCalculatedString;
        }

        public static string GetNextPhotoForSlideshow()
        {
            var photos = AppSettings.SelectedImages;

            // When the slideshow is off or the list is empty, SelectedImage is left unchanged and
            // only formatted for the platform below.
            if (photos.Any() && AppSettings.SlideshowEnabled == true)
            {
                int currentPhotoNumber = photos.IndexOf(AppSettings.SelectedImage);
                int nextPhotoNumber = currentPhotoNumber + 1;
                // A selected image missing from the list (-1) restarts at the first photo, the
                // same as running past the end.
                if (nextPhotoNumber >= photos.Count() || currentPhotoNumber == -1)
                    nextPhotoNumber = 0; //this is out of the count / end of the list, let' reset it back to 0

                // Error handling, if the image doesn't exist or no photos, then set it to the default
                if (photos.Count <= 0 || string.IsNullOrWhiteSpace(photos[nextPhotoNumber]))
                {
                    // On a blank entry the slideshow falls back to "img_004", the same image set
                    // as the first-use default.
                    AppSettings.SelectedImage = "img_004";
                }
                else
                {
                    AppSettings.SelectedImage = photos[nextPhotoNumber]; //there is an item at this number so use it!
                }
            }

            // Xam.Forms ContentImage.File (iOS) needs photo extensions, while Image.Source (Android) does not
            if (Device.RuntimePlatform == "iOS")
            {
                // iOS returns the name with ".jpg" added, while other platforms return the bare
                // name. Callers should not append an extension themselves.
                return AppSettings.SelectedImage + ".jpg";
            }
            else
            {
                return AppSettings.SelectedImage;
            }
        }

        public static string GetPreviousPhotoForSlideshow()
        {
            var photos = AppSettings.SelectedImages;

            if (photos.Any() && AppSettings.SlideshowEnabled == true)
            {
                int currentPhotoNumber = photos.IndexOf(AppSettings.SelectedImage);
                // If SelectedImage is not in the list, IndexOf gives -1 and this becomes -2. The
                // wrap below then lands on the last photo.
                int nextPhotoNumber = currentPhotoNumber - 1;
                if (nextPhotoNumber < 0)
                    nextPhotoNumber = photos.Count() - 1; //this is out of the count / beginning of the list, let's set to the highest value

                // Error handling, if the image doesn't exist or no photos, then set it to the default
                if (photos.Count <= 0 || string.IsNullOrWhiteSpace(photos[nextPhotoNumber]))
                {
                    AppSettings.SelectedImage = "img_004";
                }
                else
                {
                    AppSettings.SelectedImage = photos[nextPhotoNumber]; //there is an item at this number so use it!
                }
            }

            // Xam.Forms ContentImage.File (iOS) needs photo extensions, while Image.Source (Android) does not
            if (Device.RuntimePlatform == "iOS")
            {
                return AppSettings.SelectedImage + ".jpg";
            }
            else
            {
                return AppSettings.SelectedImage;
            }
        }

        /// <summary>
        /// Get int minute value for dateTime calculation purposes
        /// </summary>
        /// <returns></returns>
        public static int GetMinuteValueForSelectedSlideshowInterval()
        {
            // The interval strings must match exactly, including case and spacing. Any unknown
            // value, including an empty one, is treated as one day (1440 minutes).
            switch (AppSettings.SelectedSlideshowInterval)
            {
                case "1 Min":
                    return 1;
                case "5 Min":
                    return 5;
                case "15 Min":
                    return 15;
                case "30 Min":
                    return 30;
                case "1 Hr":
                    return 60;
                case "12 Hrs":
                    // 12 hours × 60 = 720 minutes.
                    return 720;
                case "1 Day":
                    // 24 hours × 60 = 1440 minutes.
                    return 1440;
                default:
                    return 1440;
            }
        }
        #endregion
    }
}
