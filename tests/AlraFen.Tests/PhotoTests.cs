/*
 * Tests the photo grid, unlocking photos by ad or purchase, the widget and full-screen slideshows,
 * uploading one's own photo and photo sorting. The tests drive the app with TestPhone commands and
 * read its state through AppSettings, the widget readout ("widgets") and the alarm list.
 * MobileAds.FillForTest switches ad fill on, and CrossInAppBilling.RecordPurchaseForTest makes the
 * store report a purchase. RestoreFullAppOnPhotoPage turns the device into the full app, and the
 * tests that call it clear the recorded purchase in finally so later tests start without one.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using AlraFen.Models;
using Android.Gms.Ads;
using Plugin.InAppBilling;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using Xamarin.Forms;
using Xunit;

namespace AlraFen.Tests
{
    public class PhotoTests
    {
        /// <summary>The full app through the photo page's own restore ("Already purchased? Tap here"), after the store records a purchase.</summary>
        static void RestoreFullAppOnPhotoPage()
        {
            CrossInAppBilling.RecordPurchaseForTest("udc_app_purchase199");
            TestPhone.Do("tap Select Photos");
            // A faded, locked photo brings up the offer that holds the restore link.
            TestPhone.Do("tap img_3001");
            // The message is looked for in both the tap's screen and a fresh read, whichever shows
            // it.
            Assert.Contains("Your purchase has been reinstated.", TestPhone.Do("tap Already purchased > here") + TestPhone.Do("widgets"));
            TestPhone.Do("tap OK");
            Assert.True(AppSettings.FullApp);
        }

        [Fact]
        public void PhotoGridListsTheFlavoursPhotosLockedOnesFadedAndATapSetsTheBackground()
        {
            TestPhone.Start();
            // A vertical widget, so the background choice shows up as a widget call.
            TestPhone.Do("addwidget vertical");
            var grid = TestPhone.Do("tap Select Photos");
            Assert.Contains("<AlraFen.Images.img_001.jpg> |", grid);
            // Locked photos are marked "(faded)"; img_001 and img_022 are not.
            Assert.Contains("<AlraFen.Images.img_3001.jpg> (faded)", grid);
            Assert.DoesNotContain("img_022.jpg> (faded)", grid);

            TestPhone.Do("tap img_022");
            Assert.Equal("img_022", AppSettings.SelectedImage);
            // The tap both saves the name and sets it on the widget's image view.
            Assert.Contains("imageViewWidget setImageResource: img_022", TestPhone.Do("widgets"));
        }

        [Fact]
        public void FreeAppSlideshowSwitchOffersThePurchaseOrAdsAndSaysNoAdWasWatched()
        {
            TestPhone.Start();
            TestPhone.Do("tap Select Photos");
            // In the free app the slideshow switch brings up the offer instead of turning on.
            var offer = TestPhone.Do("toggle switchSlideshow");
            Assert.Contains("The Photo Slideshow is available with the paid premium version", offer);
            Assert.Contains("[Purchase Premium Version For $1.99]", offer);

            TestPhone.Do("tap Watch 5 Short Ads To Unlock The Slideshow");
            // No ad fills here, so no reward comes; WaitFor reads the screen once a second for up
            // to 40 seconds.
            Assert.Contains("Slideshow was not rewarded.", TestPhone.WaitFor("Slideshow was not rewarded.", 40));
            Assert.False(AppSettings.SlideshowUnlocked);
        }

        [Fact]
        public void WatchingAnAdUnlocksTwoRandomPhotos()
        {
            TestPhone.Start();
            // Ads fill, and the photo ads load the test ad unit.
            MobileAds.FillForTest = true;
            AppSettings.AdTestMode = true; // as the debug panel's Ad Test Mode switch does: the photo ads load the test ad unit
            TestPhone.Do("tap Select Photos");
            // Tapping a locked photo offers the ad.
            TestPhone.Do("tap img_3001");
            var reward = TestPhone.Do("tap Watch A Short Ad To Unlock 2 Random Photos") + TestPhone.Do("widgets");
            Assert.Contains("ad: rewarded video", reward);
            Assert.Contains("You Unlocked 2 Photos!", reward);

            var grid = TestPhone.Do("tap Close") + TestPhone.Do("widgets");
            var unlocked = AppSettings.UnlockedImages;
            // Four photos were unlocked before the ad and the reward adds two: 4 + 2 = 6.
            Assert.Equal(6, unlocked.Count);
            // The two new ones are last in the list and now show in the grid.
            foreach (var photo in unlocked.Skip(4))
                Assert.Contains("<AlraFen.Images." + photo + ".jpg>", grid);
            // None of the six unlocked photos is shown faded.
            Assert.Equal(unlocked.Count, unlocked.Count(p => !grid.Contains(p + ".jpg> (faded)")));
        }

        [Fact]
        public void FullAppSlideshowSelectsPhotosAndItsAlarmMovesTheWidgetToTheNextPhoto()
        {
            TestPhone.Start();
            try
            {
                RestoreFullAppOnPhotoPage();
                TestPhone.Do("toggle switchSlideshow");
                TestPhone.Do("tap Select All");
                // Select All picks every photo in the master list, and its button then reads
                // Deselect All.
                Assert.Equal(AppSettings.MasterPhotoList.Count, AppSettings.SelectedImages.Count);
                Assert.Contains("Deselect All", TestPhone.Do("widgets"));
                TestPhone.Do("tap Deselect All");
                Assert.Empty(AppSettings.SelectedImages);

                TestPhone.Do("tap img_3001");
                TestPhone.Do("tap img_3002");
                // The selection keeps the order of the taps.
                Assert.Equal(new[] { "img_3001", "img_3002" }, AppSettings.SelectedImages);
                TestPhone.Do("pick slideshowIntervalPicker 5 Min");
                // The 5-minute interval sets a repeating slideshow alarm.
                Assert.Matches(@"SlideshowAlarmReceiver at [-\d]+ 04:00 every 5 min", TestPhone.Do("alarms"));

                TestPhone.Do("addwidget vertical");
                // Each fire moves the widget to the next selected photo in tapping order:
                // img_3001, then img_3002.
                TestPhone.Do("fire");
                Assert.Contains("setImageResource: img_3001", TestPhone.Do("widgets"));
                TestPhone.Do("fire");
                Assert.Contains("setImageResource: img_3002", TestPhone.Do("widgets"));
            }
            finally
            {
                // Clears the recorded purchase even when an assertion failed, so later tests see
                // none.
                CrossInAppBilling.RecordPurchaseForTest(null);
            }
        }

        [Fact]
        public void OwnPhotoFromTheGalleryIsResizedSavedShownChosenAndDeleted()
        {
            TestPhone.Start();
            MobileAds.FillForTest = true;
            AppSettings.AdTestMode = true;
            // The picked image is a 400×200 PNG in this test's device folder.
            var picked = Path.Combine(Environment.GetEnvironmentVariable("ALRAFEN_DEVICE_DIR"), "picked.png");
            using (var image = new Image<Rgba32>(400, 200))
                image.SaveAsPng(picked);
            // Queues the file as the gallery's next pick.
            TestPhone.Do("gallery " + picked);
            TestPhone.Do("addwidget vertical");
            TestPhone.Do("tap Select Photos");
            TestPhone.Do("tap AddCircle");
            // Uploading needs a watched ad, which fills since FillForTest is on.
            TestPhone.Do("tap Watch A Short Ad To Upload A Photo");
            var grid = TestPhone.Do("tap OK") + TestPhone.Do("widgets");

            // The uploaded photo becomes the background.
            var saved = AppSettings.SelectedImage;
            // The thumbnail has the same file name in a sibling folder.
            var thumb = saved.Replace("UDCUserPhotos", "UDCUserPhotoThumbs");
            Assert.StartsWith(Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "UDCUserPhotos"), saved);
            // The saved photo is scaled to 1080 wide keeping its shape, so 400×200 becomes
            // 1080×540 as the widget line shows; the thumbnail is 300 wide.
            Assert.Equal(1080, SixLabors.ImageSharp.Image.Identify(saved).Width);
            Assert.Equal(300, SixLabors.ImageSharp.Image.Identify(thumb).Width);
            // Own photos get a delete button in the grid.
            Assert.Contains("<" + thumb + "> | [delete]", grid);
            Assert.Contains("imageViewWidget bitmap: bitmap 1080x540", grid);

            TestPhone.Do("tap img_001");
            TestPhone.Do("tap UDCUserPhotoThumbs");
            // Choosing another photo and then the own thumbnail selects the full-size saved file
            // again.
            Assert.Equal(saved, AppSettings.SelectedImage);

            TestPhone.Do("tap delete");
            TestPhone.Do("tap OK");
            // Delete, confirm, Delete: the photo leaves the grid and both files are removed.
            Assert.DoesNotContain("UDCUserPhoto", TestPhone.Do("tap Delete"));
            Assert.False(File.Exists(saved) || File.Exists(thumb));
        }

        [Fact]
        public void FullScreenSlideshowShowsItsIntroSwipesThroughPhotosAndHasItsControlPanel()
        {
            TestPhone.Start();
            try
            {
                RestoreFullAppOnPhotoPage();
                TestPhone.Do("toggle switchSlideshow");
                TestPhone.Do("tap img_3001");
                TestPhone.Do("tap img_3002");
                TestPhone.Do("back");
                TestPhone.Do("tap ☰");
                var page = TestPhone.Do("tap Full Screen Slideshow");
                // The slideshow opens on one of the two selected photos; which one is read back,
                // and a left swipe should show the other.
                var shown = AppSettings.SelectedImage;
                var other = shown == "img_3001" ? "img_3002" : "img_3001";
                Assert.Contains("<" + shown + ">", page);
                Assert.Contains("Swipe Left To Go To The Next Photo", page);
                Assert.Contains("Swipe Right To Go To The Previous Photo", TestPhone.Do("tap Tap To Continue"));
                Assert.Contains("Tap The Screen To Access The Control Panel", TestPhone.Do("tap Tap To Continue"));
                // Three intro screens, each passed with Tap To Continue; the third tap closes
                // them.
                Assert.DoesNotContain("Tap To Continue", TestPhone.Do("tap Tap To Continue"));

                // the device has no swipe: the page's own swipe recognizers are sent the swipe, as the phone's touch would
                var grid = (Grid)((ContentPage)((NavigationPage)Application.Current.MainPage).CurrentPage).Content;
                // Fires the single recognizer for that direction, as a touch swipe would.
                void Swipe(SwipeDirection d) => grid.GestureRecognizers.OfType<SwipeGestureRecognizer>().Single(g => g.Direction == d).SendSwiped(grid, d);
                Swipe(SwipeDirection.Left);
                // Left shows the other photo; right brings back the first.
                Assert.Contains("<" + other + ">", TestPhone.Do("widgets"));
                Swipe(SwipeDirection.Right);
                Assert.Contains("<" + shown + ">", TestPhone.Do("widgets"));

                TestPhone.Do("pick slideshowIntervalPicker 1 Hr");
                Assert.Equal("1 Hr", AppSettings.SelectedSlideshowInterval);
                Assert.Contains("SlideshowAlarmReceiver", TestPhone.Do("alarms"));
                TestPhone.Do("toggle switchKeepScreenOn");
                // Keep-screen-on was on during the slideshow, and the switch turns it off.
                Assert.False(Xamarin.Essentials.DeviceDisplay.KeepScreenOn);
                Assert.Contains("(PhotoGridPage)", TestPhone.Do("tap image 🖼"));
                TestPhone.Do("back");
                // Exit Slideshow returns to the main page.
                Assert.Contains("(MainPageNew)", TestPhone.Do("tap Exit Slideshow"));
            }
            finally
            {
                CrossInAppBilling.RecordPurchaseForTest(null);
            }
        }

        [Fact]
        public void TheSlideshowTurnsWithThePhoneAndTheCountdownStaysUpright()
        {
            TestPhone.StartWithTrip(12);
            TestPhone.Do("tap ☰");
            // The 12-day trip shows as "Days Left: 12" over the slideshow.
            Assert.Contains("Days Left: 12", TestPhone.Do("tap Full Screen Slideshow"));

            var sideways = TestPhone.Do("rotate");
            // Sideways, the three words stack on separate lines, so the countdown still reads
            // upright.
            Assert.Contains(string.Join(Environment.NewLine, "Days", "Left", "12"), sideways);
            Assert.DoesNotContain("Days Left: 12", sideways);
            Assert.Contains("Days Left: 12", TestPhone.Do("rotate"));

            // Rotations alternate sideways and upright; this third one leaves the phone sideways.
            TestPhone.Do("rotate");
            Assert.Contains("(MainPageNew)", TestPhone.Do("tap Exit Slideshow"));
            // Leaving the slideshow while sideways puts the display back in portrait.
            Assert.Equal(Xamarin.Essentials.DisplayOrientation.Portrait, Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Orientation);
            TestPhone.Do("rotate");
            // Outside the slideshow, turning the phone sideways again leaves the screen upright.
            Assert.Contains("the phone is sideways, the screen upright", TestPhone.Do("rotate"));
        }

        [Fact]
        public void PhotosSortDevicePhotosFirstThenUnlockedThenTheRestOnce()
        {
            // Arguments: the app's photos, the device's own photos, the unlocked photos.
            var sorted = AlraFen.Images.MasterPhotos.SortPhotos(new[] { "a", "b", "c" }.ToList(), new[] { "/d/UDCUserPhotos/1.jpg" }.ToList(), new[] { "c" }.ToList());
            // The own photo first, then the unlocked "c", then "a" and "b" in their given order;
            // "c" appears once.
            Assert.Equal(new[] { "/d/UDCUserPhotos/1.jpg", "c", "a", "b" }, sorted);
        }
    }
}
