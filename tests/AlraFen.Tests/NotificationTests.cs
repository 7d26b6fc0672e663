using System;
using System.Text.RegularExpressions;
using AlraFen.Models;
using AlraFen.Services;
using Plugin.InAppBilling;
using StandIn;
using Xunit;

namespace AlraFen.Tests
{
    /// <summary>Alarms, notifications, widgets, boot and the notification pages, on the device.</summary>
    public class NotificationTests : IDisposable
    {
        /// <summary>
        /// xUnit calls Dispose after each test, and clearing the static purchase list here keeps
        /// one test's purchase from making the next test premium.
        /// </summary>
        public void Dispose() => CrossInAppBilling.RecordPurchaseForTest(null);

        /// <summary>
        /// Every test reads the screen, shade, alarm or widget text from the string this returns.
        /// </summary>
        static string Do(string command) => TestPhone.Do(command);

        /// <summary>A fresh phone whose first-run questions are answered: the trip in `days` days, hotel YES or NO.</summary>
        static void PlanTrip(int days, string hotel = "YES")
        {
            // The purchases are cleared before the phone starts, so the new phone is unpaid even
            // if earlier code recorded a purchase.
            CrossInAppBilling.RecordPurchaseForTest(null);
            TestPhone.StartWithTrip(days, hotel);
            // The hour-long quiet window starts an hour from now, so the current time lies outside
            // it and the alarms that are fired can post notifications.
            QuietHoursFrom(1); // the phone's clock stays outside the quiet hours
        }

        /// <summary>Premium through the app's own restore: the store has the purchase, the main screen's switch verifies it.</summary>
        static void Premium()
        {
            // The purchase is recorded before the taps, so the store's list of purchases already
            // holds it when the app asks for it during the restore.
            CrossInAppBilling.RecordPurchaseForTest("udc_app_purchase199");
            Do("toggle Vacation Reminders");
            Do("tap Already purchased");
            Do("tap OK");
        }

        /// <summary>Quiet hours for one hour, starting `hours` from now (what the Settings page's time pickers set).</summary>
        static void QuietHoursFrom(double hours)
        {
            // Adding 1440 before the modulo keeps the result in one day, even for negative hours:
            // at 23:30 (1410 min) with 1 hour, 1410+60+1440 = 2910, and 2910 % 1440 = 30, which is
            // 00:30. At 00:10 with -1 hour, 10-60+1440 = 1390, which is 23:10.
            var start = TimeSpan.FromMinutes((DateTime.Now.TimeOfDay.TotalMinutes + hours * 60 + 1440) % 1440);
            AppSettings.NoNotifyStart = start;
            // The finish wraps past midnight in the same way: a start at 23:30 gives (1410+60) %
            // 1440 = 30, which is 00:30.
            AppSettings.NoNotifyFinish = TimeSpan.FromMinutes((start.TotalMinutes + 60) % 1440);
        }

        /// <summary>A day passes: one day less to the trip, without the app being told.</summary>
        static void NextDay() => AppSettingsService.SetDateTime(nameof(AppSettings.DepartureDate), AppSettings.DepartureDate.AddDays(-1));

        /// <summary>
        /// Regex.Escape makes parts such as "1. " or "#FF2196F3" match literally, and matches are
        /// counted without overlap.
        /// </summary>
        static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        [Fact]
        public void TheStartSetsTheAlarmsOnceAndTheSlideshowOneWhenEnabled()
        {
            TestPhone.Start();
            var alarms = Do("alarms");
            // Each alarm line gives its receiver, today's date in yyyy-MM-dd, the first time and
            // the repeat.
            Assert.Contains("AlarmUpdateAtMidnightServiceReceiver at " + DateTime.Today.ToString("yyyy-MM-dd") + " 00:00 every 1 d", alarms);
            Assert.Contains("AlarmNotificationServiceReceiver at " + DateTime.Today.ToString("yyyy-MM-dd") + " 00:15 every 30 min", alarms);
            Assert.Contains("AlarmCreateBlogNotificationsReceiver at " + DateTime.Today.ToString("yyyy-MM-dd") + " 15:00 every 1 d", alarms);
            Assert.DoesNotContain("SlideshowAlarmReceiver", alarms);

            Do("addwidget vertical"); // the widget sets the alarms again: they are found already set
            // Exactly three receivers means the widget's second setting of the alarms added no
            // duplicates.
            Assert.Equal(3, Count(Do("alarms"), "Receiver at"));

            Premium();
            Do("tap Select Photos");
            Do("toggle switchSlideshow");
            // The slideshow alarm is checked after a restart, because the start is what sets the
            // alarms once the slideshow is enabled.
            TestPhone.Restart();
            Assert.Contains("SlideshowAlarmReceiver at " + DateTime.Today.ToString("yyyy-MM-dd") + " 04:00 every 1 d", Do("alarms"));
        }

        [Fact]
        public void TheHalfHourlyAlarmPostsADueTipOnceAndMarksItDelivered()
        {
            PlanTrip(10);
            Premium();
            Do("fire");
            Assert.Contains("1. Set up My Cytera Experience: If you have not set up your My Cytera Experience account you should do so now. [Suspend 2 Hours | More Info]", Do("notifications"));
            Assert.True(NotificationAppService.GetNotificationDelivered("TipMyCyteraExperienceBoth"));

            // The tip appearing only once shows that the delivered mark keeps the second firing
            // from posting it again, and the next due tip takes number 2.
            Do("fire");
            var shade = Do("notifications");
            Assert.Equal(1, Count(shade, "Set up My Cytera Experience:"));
            Assert.Contains("2. Cytera Park Pass Reservation:", shade);
        }

        [Fact]
        public void QuietHoursThatStartAndEndAtOneTimeHoldNothingBack()
        {
            PlanTrip(10);
            Premium();
            QuietHoursFrom(1);
            // Setting the finish equal to the start makes a window of zero length, and the tip
            // must still be posted.
            AppSettings.NoNotifyFinish = AppSettings.NoNotifyStart;
            Do("fire");
            Assert.Contains("1. Set up My Cytera Experience:", Do("notifications"));
        }

        [Fact]
        public void RemindersFollowTheHotelChoice()
        {
            PlanTrip(75, "NO");
            Premium();
            Do("fire");
            Assert.DoesNotContain("Flying to Cytera?", Do("notifications"));

            Do("tap ☰");
            Do("tap Settings");
            // The hotel choice made at 690 (NO) is flipped here, and back returns to the main
            // screen before the next firing.
            Do("toggle scCyteraHotel");
            Do("back");
            Do("fire");
            Assert.Contains("Flying to Cytera?", Do("notifications"));
        }

        [Fact]
        public void SuspendTwoHoursRemovesTheNotificationAndHoldsItBack()
        {
            PlanTrip(10);
            Premium();
            Do("fire");
            Assert.Contains("toast: Notification Postponed 2 Hours", Do("action 1 Suspend 2 Hours"));
            Assert.DoesNotContain("Set up My Cytera Experience", Do("notifications"));
            var later = NotificationAppService.GetNotificationRemindMeLater("TipMyCyteraExperienceBoth").Value;
            // The lower bound leaves six minutes of slack, and the upper bound holds because its
            // Now is read after the postponement was set.
            Assert.InRange(later, DateTime.Now.AddHours(1.9), DateTime.Now.AddHours(2));

            Do("fire"); // while a postponed one waits, nothing else is sent
            // No "1. " in the shade means that no numbered notification was posted at all.
            Assert.DoesNotContain("1. ", Do("notifications"));
        }

        [Fact]
        public void TappingANotificationOpensTheClosedAppOnItsPage()
        {
            PlanTrip(5);
            AppSettings.ShowDebugPanels = true; // as six taps on the version leave it: free offers are sent only after 3 pm, the debug panel's button sends one now
            Do("tap ☰");
            Do("tap Settings");
            Do("tap Send Debug Notification Now");
            Do("answer Unlock Slideshow And Photos For FREE!");
            Assert.Contains("1. Unlock Slideshow And Photos For FREE!", Do("notifications"));
            Do("back");
            // The second back leaves the app for the home screen, so opening notification 1 tests
            // the path where the app is closed.
            Assert.Contains("(home screen)", Do("back"));
            var screen = Do("open 1");
            Assert.Contains("== Slideshow And Photos (NotificationDetailsPage) ==", screen);
            Assert.Contains("watching a few short videos", screen);
            // Going back from the details page passes through the pages put beneath it: first
            // PhotoGridPage, then MainPageNew.
            Assert.Contains("(PhotoGridPage)", Do("back"));
            Assert.Contains("(MainPageNew)", Do("back"));
        }

        [Fact]
        public void MoreInfoOpensTheRunningAppOnItsPage()
        {
            PlanTrip(10);
            Premium();
            Do("fire");
            // With the app still running, the details page sits above the past-notifications list
            // instead, as the backs below check.
            Assert.Contains("== Set up My Cytera Experience (NotificationDetailsPage) ==", Do("action 1 More Info"));
            Assert.Contains("== Notifications (PastNotificationsListPage) ==", Do("back"));
            Assert.Contains("(MainPageNew)", Do("back"));
            Assert.Contains("(home screen)", Do("back"));
        }

        [Fact]
        public void TheMidnightAlarmRecomputesTheDaysLeftAndUpdatesEveryWidget()
        {
            PlanTrip(30);
            Do("addwidget vertical");
            Do("addwidget horizontal");
            // Only the stored departure date moves: the trip goes from 30 to 29 days away, while
            // DaysLeftString and the widgets still show 30 until the alarm fires.
            NextDay();
            Assert.Equal("Days Left: 30", AppSettings.DaysLeftString);
            Assert.Contains("daysLeftView text: Days Left: 30", Do("widgets"));

            Do("fire");
            Assert.Equal("Days Left: 29", AppSettings.DaysLeftString);
            var widgets = Do("widgets");
            Assert.Contains("daysLeftView text: Days Left: 29", widgets);
            // The horizontal widget shows the bare number, without the "Days Left:" prefix.
            Assert.Contains("daysLeftViewHorizontal text: 29", widgets);
        }

        [Fact]
        public void WidgetsShowTheDaysLeftColourAndPhotoAndATapOpensTheApp()
        {
            PlanTrip(30);
            Do("addwidget vertical");
            Do("addwidget horizontal");
            var widgets = Do("widgets");
            Assert.Contains("widget 1: WidgetVertical (widget_vertical)", widgets);
            Assert.Contains("daysLeftView text: Days Left: 30", widgets);
            Assert.Contains("widget 2: WidgetHorizontal (widget_horizontal)", widgets);
            Assert.Contains("daysLeftViewHorizontal text: 30", widgets);
            Assert.Equal(4, Count(widgets, "setBackgroundColor: #FF2196F3")); // the theme colour, #2196f3
            Assert.Equal(2, Count(widgets, "imageViewWidget setImageResource: img_004"));

            Assert.Contains("(home screen)", Do("back"));
            // The tap starts from the home screen reached at 780 and must bring the app back to
            // its main page.
            Assert.Contains("(MainPageNew)", Do("tapwidget 2"));
        }

        [Fact]
        public void BootSetsTheAlarmsAgainAndUpdatesTheWidgets()
        {
            PlanTrip(30);
            Do("addwidget vertical");
            // The app is left before the day changes, so only the boot can refresh the widgets to
            // 29.
            Do("back");
            NextDay();
            Do("boot");
            var alarms = Do("alarms");
            Assert.Equal(3, Count(alarms, "Receiver at"));
            Assert.Contains("AlarmCreateBlogNotificationsReceiver", alarms);
            Assert.Contains("daysLeftView text: Days Left: 29", Do("widgets"));
        }

        [Fact]
        public void TheNotificationPagesListResourcesDatesAndPastNotifications()
        {
            PlanTrip(10);
            Do("tap ☰");
            Assert.Contains("Planning Resources", Do("tap Planning Resources"));
            var details = Do("tap Online Hotel Check-in");
            Assert.Contains("== Online Check-in (NotificationDetailsPage) ==", details);
            Assert.Contains("web: https://www.syvedex.com/online-check-in", details);
            Do("back");
            Assert.Contains("Online Hotel Check-In Opens", Do("tap Dates"));
            Assert.Contains("- Set up My Cytera Experience | Sent On: ", Do("tap Notifications"));
        }

        [Fact]
        public void APushOpensItsDetailsAndOneWithoutAMessageIsOpenedLater()
        {
            TestPhone.Start();
            // The parts are separated by "|": the title, the message and the HTML body.
            var screen = Do("push Park Hours | Open late tonight | <h3>Gates open at 7</h3>");
            Assert.Contains("== Park Hours (NotificationDetailsPage) ==", screen);
            Assert.Contains("Gates open at 7", screen);
            Do("back");

            // A push carrying only a title opens no page while the app runs; after the restart,
            // the app shows it with a placeholder body.
            Assert.DoesNotContain("NotificationDetailsPage", Do("push Quiet News"));
            screen = TestPhone.Restart();
            Assert.Contains("== Quiet News (NotificationDetailsPage) ==", screen);
            Assert.Contains("TEMP HTML", screen);
        }

        [Fact]
        public void APushTappedInTheTrayHandsItsDataToThePushPlugIn()
        {
            TestPhone.Start();
            // the tray's push starts the launcher activity with the message's data as extras
            Phone.Main.Enqueue(() => Android.App.Application.Context.StartActivity(
                new Android.Content.Intent(Android.App.Application.Context, typeof(AlraFen.Droid.SplashActivity)).PutExtra("HTML", "<h3>Gates open at 7</h3>")));
            // Enqueue only queues the activity start on the main loop, so this device command
            // follows to let the queued work run before device.log is read.
            Do("widgets");
            Assert.Contains("push notification opened: HTML", System.IO.File.ReadAllText(System.IO.Path.Combine(Phone.Folder, "device.log")));
        }
    }
}
