/*
 * Copies settings from the Xamarin.Forms Application.Current.Properties store into AppSettings and
 * AppSettingsService, and offers typed getters and setters over that older store.
 * ConvertSettingsToAppSettings runs its copy only on Android installs first installed before build
 * 187, and marks each setting with its own "...Converted" bool so that a later run skips what
 * already moved. The Get*Property helpers read the old store with fallbacks (false, empty string,
 * current time) for missing keys. The Set*Property helpers write it, start a save, and on Android
 * mirror the value through a platform ISettingsService from DependencyService. Failures are
 * reported through App Center Analytics and Crashes.
 */
using System;
using System.Collections.Generic;
using AlraFen.Interfaces;
using AlraFen.Models;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlraFen.Services
{
	public class SettingsService
	{
		private static ISettingsService _settingsServiceAndroid;
		/// <summary>
		/// Resolved from DependencyService on first use and cached in the static field; the Android
		/// branches of the setters and GetAndroidStringProperty are the only users.
		/// </summary>
		private static ISettingsService SettingsServiceAndroid => _settingsServiceAndroid ?? (_settingsServiceAndroid = DependencyService.Get<ISettingsService>());

		public static void ConvertSettingsToAppSettings()
		{
			if (!AppSettings.SuccessfullyConvertedSettingsToAppSettings)
			{
				// The flag is set before the work; every failure path below sets it back to false
				// so the next call retries. When the platform or build check fails, the flag stays
				// true, so such installs never enter this branch again.
				AppSettings.SuccessfullyConvertedSettingsToAppSettings = true;

				// For example, a first installed build of 150 on Android migrates, while 200 does
				// not.
				if (Device.RuntimePlatform == "Android" && int.Parse(VersionTracking.FirstInstalledBuild) < 187)
				{
					try
					{
						// This inner try lets a failing departure date mark the whole run as
						// failed and report it, yet still lets the blocks below run. Its marker
						// stays unset, so the next run retries only this setting plus any others
						// left unmarked.
						try
						{
							if (!AppSettingsService.GetBool("DepartureDateConverted"))
							{
								AppSettings.DepartureDate = GetDateTimeProperty("DepartureDate");
								AppSettingsService.SetBool("DepartureDateConverted", true);
							}
						}
						catch (Exception)
						{
							AppSettings.SuccessfullyConvertedSettingsToAppSettings = false;
							AppCenter.Start($"android={AppSettings.AppCenterSecretAndroid};" + $"ios={AppSettings.AppCenterSecretIos}", typeof(Analytics), typeof(Crashes));
							var properties = new Dictionary<string, string>
								{
									{ "propertyName", "DepartureDateConverted" },
									{ "Value", GetDateTimeProperty("DepartureDate").ToString() }
								};

							Analytics.TrackEvent("ERRORing on DepartureDateConverted SS 80", properties);
						}

						// Every block follows one pattern: skip it if its marker is set, copy the
						// old value, then set the marker. Because the marker is written only after
						// the copy, an exception leaves it unset for a retry.
						if (!AppSettingsService.GetBool("FullAppConverted"))
						{
							AppSettings.FullApp = GetBoolProperty("FullApp");
							AppSettingsService.SetBool("FullAppConverted", true);
						}
						try
						{
							if (!AppSettingsService.GetBool("AppDownloadDateConverted"))
							{
								AppSettings.AppDownloadDate = GetDateTimeProperty("AppDownloadDate");
								AppSettingsService.SetBool("AppDownloadDateConverted", true);
							}
						}
						catch (Exception)
						{
							AppSettings.SuccessfullyConvertedSettingsToAppSettings = false;
							AppCenter.Start($"android={AppSettings.AppCenterSecretAndroid};" + $"ios={AppSettings.AppCenterSecretIos}", typeof(Analytics), typeof(Crashes));
							var properties = new Dictionary<string, string>
								{
									{ "propertyName", "AppDownloadDate" },
									{ "Value", GetDateTimeProperty("AppDownloadDate").ToString() }
								};
							Analytics.TrackEvent("ERRORing on AppDownloadDateConverted ss 111", properties);
						}

						if (!AppSettingsService.GetBool("SelectedImageConverted"))
						{
							// Some values go straight into AppSettingsService under the same key
							// name they had in the old store, rather than through an AppSettings
							// property.
							AppSettingsService.SetString("SelectedImage", GetStringProperty("SelectedImage"));
							AppSettingsService.SetBool("SelectedImageConverted", true);
						}
						if (!AppSettingsService.GetBool("EnableUserDevicePhotosConverted"))
						{
							AppSettings.EnableUserDevicePhotos = GetBoolProperty("EnableUserDevicePhotos");
							AppSettingsService.SetBool("EnableUserDevicePhotosConverted", true);
						}
						if (!AppSettingsService.GetBool("UnlockedImagesConverted"))
						{
							AppSettingsService.SetString("UnlockedImages", GetStringProperty("UnlockedImages"));
							AppSettingsService.SetBool("UnlockedImagesConverted", true);
						}

						if (!AppSettingsService.GetBool("CyteraHotelConverted"))
						{
							AppSettingsService.SetBool("CyteraHotel", GetBoolProperty("CyteraHotel"));
							AppSettingsService.SetBool("CyteraHotelConverted", true);
						}
						if (!AppSettingsService.GetBool("SendNotificationsConverted"))
						{
							AppSettingsService.SetBool("SendNotifications", GetBoolProperty("SendNotifications"));
							AppSettingsService.SetBool("SendNotificationsConverted", true);
						}

						if (!AppSettingsService.GetBool("SendVacationTipsConverted"))
						{
							AppSettingsService.SetBool("SendVacationTips", GetBoolProperty("SendVacationTips"));
							AppSettingsService.SetBool("SendVacationTipsConverted", true);
						}

						if (!AppSettingsService.GetBool("CyteraWorldConverted"))
						{
							AppSettings.CyteraWorld = GetBoolProperty("CyteraWorld");
							AppSettingsService.SetBool("CyteraWorldConverted", true);
						}
						if (!AppSettingsService.GetBool("CyteraLandConverted"))
						{
							AppSettings.CyteraLand = GetBoolProperty("CyteraLand");
							AppSettingsService.SetBool("CyteraLandConverted", true);
						}
						if (!AppSettingsService.GetBool("SelectedImagesConverted"))
						{
							AppSettingsService.SetString("SelectedImages", GetStringProperty("SelectedImages"));
							AppSettingsService.SetBool("SelectedImagesConverted", true);
						}
						if (!AppSettingsService.GetBool("SlideshowEnabledConverted"))
						{
							AppSettings.SlideshowEnabled = GetBoolProperty("SlideshowEnabled");
							AppSettingsService.SetBool("SlideshowEnabledConverted", true);
						}

						if (!AppSettingsService.GetBool("SelectedSlideshowIntervalConverted"))
						{
							AppSettings.SelectedSlideshowInterval = GetStringProperty("SelectedSlideshowInterval");
							AppSettingsService.SetBool("SelectedSlideshowIntervalConverted", true);
						}

						if (!AppSettingsService.GetBool("SelectedSlideshowIntervalChangedConverted"))
						{
							AppSettings.SelectedSlideshowIntervalChanged = GetBoolProperty("SelectedSlideshowIntervalChanged");
							AppSettingsService.SetBool("SelectedSlideshowIntervalChangedConverted", true);
						}
						if (!AppSettingsService.GetBool("NoNotifyStartConverted"))
						{
							// Only the time of day survives; GetTimeSpanProperty drops the date
							// part of the stored value.
							AppSettings.NoNotifyStart = GetTimeSpanProperty("NoNotifyStart");
							AppSettingsService.SetBool("NoNotifyStartConverted", true);
						}
						if (!AppSettingsService.GetBool("NoNotifyFinishConverted"))
						{
							AppSettings.NoNotifyFinish = GetTimeSpanProperty("NoNotifyFinish");
							AppSettingsService.SetBool("NoNotifyFinishConverted", true);
						}
						if (!AppSettingsService.GetBool("FirstUseInitializationCompleteConverted"))
						{
							// The old key name differs from the new setting's name here, and in
							// the next block; the old names must stay exactly as written, because
							// they are the keys the values were saved under.
							AppSettings.FirstUseInitializationComplete = GetBoolProperty("FirstUse");
							AppSettingsService.SetBool("FirstUseInitializationCompleteConverted", true);
						}
						if (!AppSettingsService.GetBool("ResetVariablesDueToUpdateCompleteConverted"))
						{
							AppSettings.ResetVariablesDueToUpdateComplete = GetBoolProperty("ResetVariables11092019ppp");
							AppSettingsService.SetBool("ResetVariablesDueToUpdateCompleteConverted", true);
						}
						if (!AppSettingsService.GetBool("DefaultImageConverted"))
						{
							AppSettings.DefaultImage = GetStringProperty("DefaultImage");
							AppSettingsService.SetBool("DefaultImageConverted", true);
						}
						if (!AppSettingsService.GetBool("DaysLeftStringConverted"))
						{
							AppSettings.DaysLeftString = GetStringProperty("DaysLeftString");
							AppSettingsService.SetBool("DaysLeftStringConverted", true);
						}
						if (!AppSettingsService.GetBool("DepartureDateSetDateConverted"))
						{
							AppSettings.DepartureDateSetDate = GetDateTimeProperty("DepartureDateSetDate");
							AppSettingsService.SetBool("DepartureDateSetDateConverted", true);
						}
						if (!AppSettingsService.GetBool("EnableLoggingConverted"))
						{
							AppSettings.EnableLogging = GetBoolProperty("EnableLogging");
							AppSettingsService.SetBool("EnableLoggingConverted", true);
						}
						if (!AppSettingsService.GetBool("CheckForPastDueNotificationsOnMainPageLoadConverted"))
						{
							AppSettings.CheckForPastDueNotificationsOnMainPageLoad = GetBoolProperty("CheckForPastDueNotificationsOnMainPageLoad");
							AppSettingsService.SetBool("CheckForPastDueNotificationsOnMainPageLoadConverted", true);
						}
						if (!AppSettingsService.GetBool("ShowDebugPanelsConverted"))
						{
							AppSettings.ShowDebugPanels = GetBoolProperty("ShowDebugPanels");
							AppSettingsService.SetBool("ShowDebugPanelsConverted", true);
						}
						if (!AppSettingsService.GetBool("LastDateCheckedForPassedDueConverted"))
						{
							AppSettings.LastDateCheckedForPassedDue = GetDateTimeProperty("LastDateCheckedForPassedDue");
							AppSettingsService.SetBool("LastDateCheckedForPassedDueConverted", true);
						}
						if (!AppSettingsService.GetBool("EnablePushNotificationsConverted"))
						{
							AppSettings.EnablePushNotifications = GetBoolProperty("EnablePushNotifications");
							AppSettingsService.SetBool("EnablePushNotificationsConverted", true);
						}
						if (!AppSettingsService.GetBool("EnablePushNotificationsPreReleaseConverted"))
						{
							AppSettings.EnablePushNotificationsPreRelease = GetBoolProperty("EnablePushNotificationsPreRelease");
							AppSettingsService.SetBool("EnablePushNotificationsPreReleaseConverted", true);
						}
						if (!AppSettingsService.GetBool("AdTestModeConverted"))
						{
							AppSettings.AdTestMode = GetBoolProperty("AdTestMode");
							AppSettingsService.SetBool("AdTestModeConverted", true);
						}
						if (!AppSettingsService.GetBool("AppliedThemeCardHexNumberConverted"))
						{
							AppSettings.AppliedThemeCardHexNumber = GetStringProperty("AppliedThemeCardHexNumber");
							AppSettingsService.SetBool("AppliedThemeCardHexNumberConverted", true);
						}
						if (!AppSettingsService.GetBool("FirstTimeUseQuestionsAnsweredConverted"))
						{
							AppSettingsService.SetBool("FirstTimeUseQuestionsAnswered", GetBoolProperty("FirstTimeUseQuestionsAnswered"));
							AppSettingsService.SetBool("FirstTimeUseQuestionsAnsweredConverted", true);
						}

						// This is reached only if no unguarded block above threw, so the
						// notification reset and the GetPastNotifications call come after every
						// setting has been copied.
						DependencyService.Get<INotificationHelper>().ResetNotificationsDependency();
						NotificationAppService.GetPastNotifications();
					}
					catch (Exception e)
					{
						// An exception from any block without its own try skips all remaining
						// blocks and the notification calls. The next call resumes, and blocks
						// whose markers are already set are skipped.
						AppSettings.SuccessfullyConvertedSettingsToAppSettings = false;
						AppCenter.Start($"android={AppSettings.AppCenterSecretAndroid};" + $"ios={AppSettings.AppCenterSecretIos}", typeof(Analytics), typeof(Crashes));
						Analytics.TrackEvent("ERROR ConvertSettingsToAppSettings SS 337", null);
						Crashes.TrackError(e);

					}
					// Success is reported only when neither inner catch nor the outer catch reset
					// the flag during this run.
					if (AppSettings.SuccessfullyConvertedSettingsToAppSettings == true)
					{
						AppCenter.Start($"android={AppSettings.AppCenterSecretAndroid};" + $"ios={AppSettings.AppCenterSecretIos}", typeof(Analytics), typeof(Crashes));
						Analytics.TrackEvent("SUCCESS ConvertSettingsToAppSettings SS", null);
					}
				}
			}
		}
		/// <summary>
		/// A missing key gives false. A stored value that is not a bool makes the cast null, and
		/// Convert.ToBoolean of a null object also returns false.
		/// </summary>
		public static bool GetBoolProperty(string propertyName)
		{
			if (Application.Current.Properties.ContainsKey(propertyName))
			{
				return Convert.ToBoolean(Application.Current.Properties[propertyName] as bool?);
			}
			return false;
		}

		/// <summary>
		/// A missing key returns DateTime.Now, so callers cannot tell a missing value from a stored
		/// one. Parsing uses the current culture, which matches how SetDateTimeProperty writes
		/// values with ToString. On a parse failure the text is retried with "a. m." and "p. m."
		/// normalized; for example "5:00:00 p. m." becomes "5:00:00 pm". If that also fails, the
		/// key and raw text are reported and DateTime.Now is returned.
		/// </summary>
		public static DateTime GetDateTimeProperty(string propertyName)
		{
			try
			{
				if (Application.Current.Properties.ContainsKey(propertyName))
				{
					return Convert.ToDateTime(Application.Current.Properties[propertyName] as string);
				}

				return DateTime.Now;
			}
			catch (Exception)
			{
				var valueString = Application.Current.Properties[propertyName] as string;
				try
				{
					valueString = valueString.Replace("a. m.", "am").Replace("p. m.", "pm");
					return Convert.ToDateTime(valueString);
				}
				catch (Exception exc)
				{
					AppCenter.Start($"android={AppSettings.AppCenterSecretAndroid};" + $"ios={AppSettings.AppCenterSecretIos}", typeof(Analytics), typeof(Crashes));
					var properties = new Dictionary<string, string>
					{
						{ "propertyName", propertyName },
						{ "Value", valueString }
					};
					Analytics.TrackEvent("Invalid DateTime String ERROR", properties);
					Crashes.TrackError(exc);
					return DateTime.Now;
				}
			}
		}

		/// <summary>
		/// The stored string is parsed as a date-time and the date is subtracted to leave the time
		/// of day. For example, "22:30:00" parses to today at 22:30 and yields 22:30:00. A missing
		/// or unparsable value gives the current time of day.
		/// </summary>
		public static TimeSpan GetTimeSpanProperty(string propertyName)
		{
			try
			{
				if (Application.Current.Properties.ContainsKey(propertyName))
				{
					var dateTime = Convert.ToDateTime(Application.Current.Properties[propertyName] as string);
					return dateTime - dateTime.Date;
				}
				return DateTime.Now - DateTime.Now.Date;
			}
			catch (Exception)
			{
				return DateTime.Now - DateTime.Now.Date;
			}
		}

		/// <summary>
		/// A missing key gives string.Empty, but a stored value that is not a string gives null.
		/// </summary>
		public static string GetStringProperty(string propertyName)
		{
			if (Application.Current.Properties.ContainsKey(propertyName))
			{
				return Application.Current.Properties[propertyName] as string;
			}
			return string.Empty;
		}

		/// <summary>
		/// There is no platform check here; the call always goes to the DependencyService
		/// implementation.
		/// </summary>
		public static string GetAndroidStringProperty(string propertyName)
		{
			return SettingsServiceAndroid.GetStringProperty(propertyName);
		}

		public static void SetBoolProperty(string propertyName, bool value)
		{
			// The in-memory dictionary is updated at once. SavePropertiesAsync is started but not
			// awaited, so persistence finishes after the method returns. On Android the same value
			// is also written to the native store.
			Application.Current.Properties[propertyName] = value;
			Application.Current.SavePropertiesAsync();
			if (Device.RuntimePlatform == "Android")
			{
				SettingsServiceAndroid.SetBoolProperty(propertyName, value);
			}
		}

		public static void SetDateTimeProperty(string propertyName, DateTime value)
		{
			// Dates are stored as culture-formatted strings, the form GetDateTimeProperty parses
			// back.
			Application.Current.Properties[propertyName] = value.ToString();
			Application.Current.SavePropertiesAsync();
			if (Device.RuntimePlatform == "Android")
			{
				SettingsServiceAndroid.SetStringProperty(propertyName, value.ToString());
			}
		}

		public static void SetTimeSpanProperty(string propertyName, TimeSpan value)
		{
			// TimeSpan.ToString gives "hh:mm:ss" for values under a day, which GetTimeSpanProperty
			// reads back as a time of day.
			Application.Current.Properties[propertyName] = value.ToString();
			Application.Current.SavePropertiesAsync();
			if (Device.RuntimePlatform == "Android")
			{
				SettingsServiceAndroid.SetStringProperty(propertyName, value.ToString());
			}
		}

		public static void SetStringProperty(string propertyName, string value)
		{
			Application.Current.Properties[propertyName] = value.ToString();
			Application.Current.SavePropertiesAsync();
			if (Device.RuntimePlatform == "Android")
			{
				SettingsServiceAndroid.SetStringProperty(propertyName, value.ToString());
			}

		}
	}
}
