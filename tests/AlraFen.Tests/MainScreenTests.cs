/*
 * Tests the first screen, the countdown, the first-run questions, the menu and the theme colour by
 * sending device commands through TestPhone and reading the screens it returns. StartAnswered
 * prepares a device whose questions count as answered and whose trip is 200 days away;
 * PremiumTests uses it as well.
 */
using System;
using System.Linq;
using AlraFen.Models;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace AlraFen.Tests
{
    public class MainScreenTests
    {
        [Fact]
        public void TheAppStartsOnTheMainScreenWithTheFirstRunQuestions()
        {
            // A fresh device shows the countdown with the first-run question over it.
            var screen = TestPhone.Start();
            Assert.Contains("Days To Go", screen);
            Assert.Contains("When does your trip start?", screen);
        }

        /// <summary>A device whose first-run questions were answered before, started on it.</summary>
        internal static string StartAnswered()
        {
            TestPhone.UseFreshFolder();
            AppSettings.FirstTimeUseQuestionsAnswered = true;
            AppSettings.DepartureDate = DateTime.Today.AddDays(200); // far enough out that no notification is past due
            // Restart rather than Start, since Start takes a new folder and would drop the two
            // settings written above.
            return TestPhone.Restart();
        }

        [Fact]
        public void TheCountdownFollowsTheDateChosenInThePicker()
        {
            StartAnswered();
            var date = DateTime.Today.AddDays(400);
            var screen = TestPhone.Do("date StartDatePicker " + date.ToString("yyyy-MM-dd"));
            // The countdown puts the day count on its own line: a date 400 days out shows "400"
            // above "Days To Go".
            Assert.Contains("400" + Environment.NewLine + "Days To Go", screen);
            Assert.Equal(date, AppSettings.DepartureDate);
        }

        [Fact]
        public void FirstRunAnswersAreSavedAndOpenTheWelcomePage()
        {
            TestPhone.Start();
            // Done with nothing answered keeps the questions up.
            Assert.Contains("Please Answer The Questions Below", TestPhone.Do("tap Done"));
            TestPhone.Do("date popDatePicker " + DateTime.Today.AddDays(500).ToString("yyyy-MM-dd"));
            TestPhone.Do("tap YES");
            Assert.Contains("(WelcomePage)", TestPhone.Do("tap Done"));

            // A restart keeps the answers: no question, the 500-day countdown, and YES saved as
            // true.
            var screen = TestPhone.Restart();
            Assert.DoesNotContain("When does your trip start?", screen);
            Assert.Contains("500" + Environment.NewLine + "Days To Go", screen);
            Assert.True(AppSettings.CyteraHotel);
        }

        [Fact]
        public void TheMenuOpensAndAnEntryOpensItsPage()
        {
            StartAnswered();
            var menu = TestPhone.Do("tap ☰");
            Assert.Contains("## Pages", menu);
            Assert.Contains("- <image ⇪> | Share", menu);
            Assert.Contains("(SettingsPage)", TestPhone.Do("tap Settings"));
        }

        [Fact]
        public void TheChosenThemeColourIsApplied()
        {
            StartAnswered();
            Assert.Contains("Choose Your Color", TestPhone.Do("tap Color"));
            var screen = TestPhone.Do("tap #b71c1c");
            Assert.DoesNotContain("Choose Your Color", screen);

            // The main page is the last page shown; its header is the badge's parent.
            var page = (MainPageNew)FormsDevice.ShownPages(Application.Current).Last();
            var header = (VisualElement)page.FindByName<View>("HamburgerButtonBadge").Parent;
            // The header uses the chosen colour at alpha CC, 80%: "#b71c1c" becomes "#CCB71C1C".
            Assert.Equal(Color.FromHex("#CCB71C1C"), header.BackgroundColor);
            Assert.Equal("#b71c1c", AppSettings.AppliedThemeCardHexNumber);
        }
    }
}
