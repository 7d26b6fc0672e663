/*
 * Advances the widget slideshow on each alarm: when slideshow is enabled and images are selected,
 * it sets AppSettings.SelectedImage to the next entry in SelectedImages, wrapping to the first,
 * then refreshes all widgets.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using AlraFen.Droid.Services;
using AlraFen.Models;
using System;
using System.Linq;

namespace AlraFen.Droid.BroadcastReceivers
{
	[BroadcastReceiver] //Need this so that it will auto Wake Up
	public class SlideshowAlarmReceiver : BroadcastReceiver
	{
		public override void OnReceive(Context context, Intent intent)
		{
			var settingsServiceAndroidService = new SettingsServiceAndroid();
			settingsServiceAndroidService.ConvertOldStuffToNewStuff();

			if (AppSettings.EnableLogging)
			{
				Toast.MakeText(context, "@@@ Exicuting!! @@@ --SlideshowAlarmReceiver-- ", ToastLength.Long).Show();
			}

			var galleryImages = AppSettings.SelectedImages;

			if (galleryImages.Any() && AppSettings.SlideshowEnabled)
			{
				int currentIndex = galleryImages.IndexOf(AppSettings.SelectedImage);
				int nextIndex = currentIndex + 1;

				// Restarts at 0 past the end or when the current image is not in the list; e.g.
				// with 3 images and current index 2, next is 3, which becomes 0.
				if (nextIndex >= galleryImages.Count() || currentIndex == -1)
				{
					nextIndex = 0;
				}

				// Any() already ensured a non-empty list, so only a blank entry selects the fixed
				// fallback name here.
				if (galleryImages.Count <= 0 || string.IsNullOrWhiteSpace(galleryImages[nextIndex]))
				{
					AppSettings.SelectedImage = "img_004";
				}
				else
				{
					AppSettings.SelectedImage = galleryImages[nextIndex];
				}

				if (AppSettings.EnableLogging)
				{
					Toast.MakeText(context, "@@@ Exicuting!! SeTTing: " + nextIndex + " @@@ --SlideshowAlarmReceiver-- ", ToastLength.Long).Show();
				}

				var updateWidgetServiceAndroid = new UpdateWidgetServiceAndroid();
					updateWidgetServiceAndroid.UpdateAllWidgetsAsync();
			}
		}
	}
}
