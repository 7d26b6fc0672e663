/*
 * Tests the settings page: theme swatches, the hotel switch, quiet hours, the premium switches,
 * adding a widget, links, the first-run reset and the hidden debug panels. OpenSettings reaches
 * the page through the ☰ menu of the screen that is up, so it needs a started app, and
 * AnswerFirstRun expects a fresh start showing the questions. Tests that record a purchase clear
 * it in finally.
 */
using System;
using System.Text.RegularExpressions;
using AlraFen.Models;
using Plugin.InAppBilling;
using Xunit;

namespace AlraFen.Tests
{
    public class SettingsTests
    {
        const string Premium = "udc_app_purchase199"; // PurchaseService's product for this app on Android

        /// <summary>
        /// Returns the settings screen.
        /// </summary>
        static string OpenSettings()
        {
            TestPhone.Do("tap ☰");
            return TestPhone.Do("tap Settings");
        }

        /// <summary>
        /// A trip 20 days out; Continue leaves the welcome page, and a past-due popup is closed if
        /// it shows.
        /// </summary>
        static void AnswerFirstRun()
        {
            TestPhone.Do("date popDatePicker " + DateTime.Today.AddDays(20).ToString("yyyy-MM-dd"));
            TestPhone.Do("tap YES");
            TestPhone.Do("tap Done");
            TestPhone.ClosePastDuePopUp(TestPhone.Do("tap Continue"));
        }

        /// <summary>
        /// True only where the text fills a whole line, allowing a trailing \r: "#b71c1c" matches
        /// the line "#b71c1c" but not "#b71c1c x".
        /// </summary>
        static bool Shows(string screen, string line) => Regex.IsMatch(screen, "^" + Regex.Escape(line) + "\r?$", RegexOptions.Multiline);

        [Fact]
        public void TappingAColourSwatchAppliesTheThemeAndIsKeptAfterARestart()
        {
            TestPhone.Start();
            // A fresh device shows the default colour.
            Assert.True(Shows(OpenSettings(), "#2196f3"));
            var screen = TestPhone.Do("tap #b71c1c");
            Assert.True(Shows(screen, "#b71c1c"));
            Assert.Equal("#b71c1c", Xamarin.Forms.Application.Current.Resources["SelectedAppThemeColor"]);
            // The second resource is the colour with alpha CC, 80%, in front: "#b71c1c" gives
            // "#CCb71c1c".
            Assert.Equal("#CCb71c1c", Xamarin.Forms.Application.Current.Resources["SelectedAppThemeColorOp80"]);

            TestPhone.Restart();
            Assert.Equal("#b71c1c", Xamarin.Forms.Application.Current.Resources["SelectedAppThemeColor"]);
            // The choice is saved and applied again at restart.
            Assert.True(Shows(OpenSettings(), "#b71c1c"));
        }

        [Fact]
        public void TheHotelSwitchUpdatesTheWidgetResetsTheNotificationsAndOffersThePastDueOnes()
        {
            TestPhone.Start();
            TestPhone.Do("addwidget vertical");
            OpenSettings();
            // The hotel answer starts on for a fresh device, so one toggle turns it off.
            var screen = TestPhone.Do("toggle scCyteraHotel");
            Assert.Contains("scCyteraHotel: off", screen);
            Assert.Contains("-- Passed Due Notifications --", screen);
            // The popup's answer opens the notification list.
            Assert.Contains("[*Notifications*]", TestPhone.Do("answer Show Me Please"));
            Assert.False(AppSettings.CyteraHotel);
            // The widget is refreshed with a new days-left text.
            Assert.Contains("daysLeftView text: Days Left: 0", TestPhone.Do("widgets"));
        }

        [Fact]
        public void QuietHoursAreKeptAndHoldBackTheNotifications()
        {
            // Recorded, so buying reinstates rather than charging.
            CrossInAppBilling.RecordPurchaseForTest(Premium);
            try
            {
                TestPhone.Start();
                AnswerFirstRun();
                OpenSettings();
                TestPhone.Do("toggle scSendNotifications");
                TestPhone.Do("tap Purchase Premium");
                TestPhone.Do("answer Continue");
                // OK after the reinstated message leaves the switch on.
                Assert.Contains("scSendNotifications: on", TestPhone.Do("answer OK"));

                var now = DateTime.Now;
                // A quiet window from an hour ago to an hour ahead contains now: at 14:30 it runs
                // 13:30 to 15:30, so firing posts nothing.
                TestPhone.Do("type StartTimePicker " + now.AddHours(-1).ToString("HH:mm"));
                TestPhone.Do("type FinishTimePicker " + now.AddHours(1).ToString("HH:mm"));
                TestPhone.Do("fire");
                Assert.DoesNotContain("1. ", TestPhone.Do("notifications"));

                // Moved to start an hour ahead: at 14:30 it runs 15:30 to 16:30, so now is outside
                // it and a notification posts.
                var start = now.AddHours(1).ToString("HH:mm");
                var finish = now.AddHours(2).ToString("HH:mm");
                TestPhone.Do("type StartTimePicker " + start);
                TestPhone.Do("type FinishTimePicker " + finish);
                TestPhone.Do("fire");
                Assert.Contains("1. ", TestPhone.Do("notifications"));

                TestPhone.Restart();
                var screen = OpenSettings();
                // Both times survive a restart.
                Assert.Contains("StartTimePicker: " + start, screen);
                Assert.Contains("FinishTimePicker: " + finish, screen);
            }
            finally
            {
                CrossInAppBilling.RecordPurchaseForTest(null);
            }
        }

        [Fact]
        public void AfterTheAppsRestoreTheTipAndReminderSwitchesTurnOnAndOff()
        {
            CrossInAppBilling.RecordPurchaseForTest(Premium);
            try
            {
                TestPhone.Start();
                OpenSettings();
                // In the free app the tips switch brings up the offer.
                TestPhone.Do("toggle scSendVacationTips");
                Assert.Contains("Your purchase has been reinstated.", TestPhone.Do("tap Already purchased"));
                var screen = TestPhone.Do("answer OK");
                Assert.Contains("scSendNotifications: on", screen);
                // Reinstating turns both premium switches on.
                Assert.Contains("scSendVacationTips: on", screen);

                screen = TestPhone.Do("toggle scSendVacationTips");
                Assert.Contains("scSendVacationTips: off", screen);
                Assert.DoesNotContain("Purchase Premium", screen);
                // With the full app the tips switch goes off and on without an offer.
                Assert.Contains("scSendVacationTips: on", TestPhone.Do("toggle scSendVacationTips"));
            }
            finally
            {
                CrossInAppBilling.RecordPurchaseForTest(null);
            }
        }

        [Fact]
        public void AddWidgetAsksWhichWidgetAndTheHomeScreenShowsIt()
        {
            TestPhone.Start();
            OpenSettings();
            Assert.Contains("-- Widget Selector --", TestPhone.Do("tap Add Widget"));
            // Choosing the fixed small horizontal widget adds it as widget 1.
            Assert.Contains("The widget has been added to your home page", TestPhone.Do("answer Horizontal Widget (fixed small)"));
            Assert.Contains("widget 1: WidgetHorizontal", TestPhone.Do("widgets"));
        }

        [Fact]
        public void CheckForUpdateOpensTheAppsStoreListing()
        {
            TestPhone.Start();
            OpenSettings();
            // Opens the app's store listing link.
            Assert.Contains("opened: https://play.google.com/store/apps/details?id=com.example.AlraFen", TestPhone.Do("tap Check For Update"));
        }

        [Fact]
        public void ContactDeveloperWritesAnEmail()
        {
            TestPhone.Start();
            OpenSettings();
            Assert.Contains("email to support@developer.example", TestPhone.Do("tap Contact Developer"));
        }

        [Fact]
        public void TheTermsLinkOpensThePrivacyPolicy()
        {
            TestPhone.Start();
            OpenSettings();
            Assert.Contains("opened: https://www.app-site.example/privacy-policy-and-terms-of-use", TestPhone.Do("tap Terms of Use"));
        }

        [Fact]
        public void ResetFirstRunAsksTheFirstRunQuestionsAgain()
        {
            TestPhone.Start();
            AnswerFirstRun();
            Assert.DoesNotContain("When does your trip start?", TestPhone.Restart());
            OpenSettings();
            // The reset is saved, so the next start asks the questions again.
            TestPhone.Do("tap Reset First Time Use");
            Assert.Contains("When does your trip start?", TestPhone.Restart());
        }

        [Fact]
        public void SixTapsOnTheVersionOpenTheDebugPanelsAndTheirPages()
        {
            TestPhone.UseFreshFolder();
            // Logging is set before the app starts so that startup writes log lines; Restart keeps
            // this folder and its setting.
            AppSettings.EnableLogging = true;
            TestPhone.Restart();
            Assert.DoesNotContain("Diagnostics", OpenSettings());
            // Five taps first; the sixth shows the panels.
            for (var i = 0; i < 5; i++)
                TestPhone.Do("tap Version");
            var screen = TestPhone.Do("tap Version");
            Assert.Contains("Diagnostics", screen);
            Assert.Contains("switchShowDebugPanels: on", screen);

            // The log holds the days-left alarm entry written at startup.
            Assert.Contains(": LOG @@@ Setting Days Left ALARM @@@", TestPhone.Do("tap Logs"));
            TestPhone.Do("back");
            TestPhone.Do("tap Error");
            Assert.Contains("Error Cleared!", TestPhone.Do("tap Clear Error"));
            TestPhone.Do("back");
            Assert.Contains("EnvVariablesPage)", TestPhone.Do("tap Environment Variables"));
            TestPhone.Do("back");
            Assert.Contains("(DebugNotificationsListPage)", TestPhone.Do("tap Debug Notifications List"));
            TestPhone.Do("back");

            TestPhone.Do("type Activation Code 1234");
            // An invalid code leaves the app free.
            Assert.Contains("The code you entered is invalid", TestPhone.Do("tap Activate Premium"));
            Assert.False(AppSettings.FullApp);
        }
    }
}
