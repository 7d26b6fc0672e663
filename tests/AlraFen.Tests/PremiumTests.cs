/*
 * Tests the premium offer behind the reminder switch, the store's purchase and restore answers,
 * the premium description page, the welcome page after the hotel answer, ad banners, sharing and
 * the email entries. OpenTheOffer starts an answered device through MainScreenTests.StartAnswered
 * and toggles the reminder switch, which in the free app opens the offer. Tests that record a
 * purchase or turn ad fill on undo it in finally, since both settings are static and outlive the
 * test.
 */
using System;
using System.Linq;
using AlraFen.Models;
using Android.Gms.Ads;
using Plugin.InAppBilling;
using StandIn;
using Xamarin.Forms;
using Xunit;

namespace AlraFen.Tests
{
    public class PremiumTests
    {
        const string Product = "udc_app_purchase199"; // PurchaseService's product for Countdown To The Mouse on Android

        /// <summary>The main screen of a device whose first-run questions were answered, with the purchase offer open.</summary>
        static string OpenTheOffer()
        {
            MainScreenTests.StartAnswered();
            return TestPhone.Do("toggle scSendNotifications");
        }

        [Fact]
        public void BuyingAsksTheStoreWhichAnswersUnpaid()
        {
            Assert.Contains("Vacation reminders are available with the premium version of the app.", OpenTheOffer());
            // Purchase Premium shows a choice that Continue answers.
            Assert.Contains("Cytera World Only", TestPhone.Do("tap Purchase Premium"));
            var screen = TestPhone.Do("answer Continue");
            // With nothing recorded, the store answers unpaid and the switch falls back off, so
            // the app stays free.
            Assert.Contains("App not purchased, continuing Ad Supported version.", screen);
            Assert.Contains("toggle: off", screen);
            Assert.False(AppSettings.FullApp);
        }

        [Fact]
        public void RestoringFindsNoPurchaseAndOffersToContactTheDeveloper()
        {
            OpenTheOffer();
            // Restore finds no purchase; its Contact Developer answer composes an email.
            Assert.Contains("Purchase Not Found!", TestPhone.Do("tap Already purchased? Tap to verify."));
            Assert.Contains("email to ", TestPhone.Do("answer Contact Developer"));
            Assert.False(AppSettings.FullApp);
        }

        [Fact]
        public void ARecordedPurchaseIsRestoredAndTurnsTheRemindersOn()
        {
            CrossInAppBilling.RecordPurchaseForTest(Product);
            try
            {
                OpenTheOffer();
                var screen = TestPhone.Do("tap Already purchased? Tap to verify.");
                // With the product recorded, restoring reinstates the full app at once.
                Assert.Contains("Your purchase has been reinstated.", screen);
                Assert.True(AppSettings.FullApp);
                TestPhone.Do("answer OK");
                TestPhone.Do("toggle scSendNotifications");
                // With the full app the switch flips without an offer, and the second toggle
                // leaves it on.
                screen = TestPhone.Do("toggle scSendNotifications");
                Assert.Contains("toggle: on", screen);
                Assert.DoesNotContain("Purchase Premium", screen);
            }
            finally { CrossInAppBilling.RecordPurchaseForTest(null); }
        }

        [Fact]
        public void BuyingWhatTheStoreRecordsAsOwnedReinstatesIt()
        {
            CrossInAppBilling.RecordPurchaseForTest(Product);
            try
            {
                OpenTheOffer();
                TestPhone.Do("tap Purchase Premium");
                var screen = TestPhone.Do("answer Continue");
                // Buying a product the store records as owned reinstates it and turns the switch
                // on.
                Assert.Contains("You already own this app, your purchase has been reinstated", screen);
                Assert.Contains("toggle: on", screen);
                Assert.True(AppSettings.FullApp);
            }
            finally { CrossInAppBilling.RecordPurchaseForTest(null); }
        }

        [Fact]
        public void WhatIsIncludedWithPremiumIsShownAsHtmlFromTheAppsAssets()
        {
            OpenTheOffer();
            Assert.Contains("web: Premium Includes...", TestPhone.Do("tap See what is included with premium"));
            var web = FormsDevice.ShownPages(Application.Current).Last().FindByName<WebView>("PremiumDescriptionPageWebView");
            // The HTML's base is the app's asset folder, so relative links inside it resolve
            // there.
            Assert.Equal("file:////android_asset/", ((HtmlWebViewSource)web.Source).BaseUrl);
        }

        [Fact]
        public void TheWelcomePageFollowsTheHotelAnswer()
        {
            TestPhone.Start();
            TestPhone.Do("date popDatePicker " + DateTime.Today.AddDays(200).ToString("yyyy-MM-dd"));
            // NO to the hotel question.
            TestPhone.Do("tap NO");
            var screen = TestPhone.Do("tap Done");
            Assert.Contains("(WelcomePage)", screen);
            // The welcome page's web text follows the NO answer, which is saved as false.
            Assert.Contains("web: Yay! You're Going To Cytera World!", screen);
            Assert.False(AppSettings.CyteraHotel);
        }

        [Fact]
        public void NoAdFillsTheBanner()
        {
            MainScreenTests.StartAnswered();
            // Without fill, banners say no ad.
            Assert.Contains("(ad banner: no ad)", TestPhone.Do("tap Planning Resources"));
            TestPhone.Do("back");
            TestPhone.Do("tap Trivia");
            TestPhone.Do("tap Close"); // the developer's welcome message, then the game's menu drawer
            TestPhone.Do("tap Email Developer");
            Assert.Contains("(ad banner: no ad)", TestPhone.Do("tap Cytera World Parks")); // AdBannerTrivia
        }

        [Fact]
        public void TheBannerShowsAnAdWhenOneFills()
        {
            MainScreenTests.StartAnswered(); // a start clears the ad hook
            // Set after the start, since the start clears it.
            MobileAds.FillForTest = true;
            try
            {
                Assert.Contains("(ad banner)", TestPhone.Do("tap Planning Resources"));
            }
            finally { MobileAds.FillForTest = false; }
        }

        [Fact]
        public void ShareShowsTheShareSheet()
        {
            MainScreenTests.StartAnswered();
            TestPhone.Do("tap ☰");
            Assert.Contains("share sheet", TestPhone.Do("tap Share"));
        }

        [Fact]
        public void TheEmailEntriesComposeEmails()
        {
            MainScreenTests.StartAnswered();
            foreach (var entry in new[] { "App Help", "Ask A Question", "Contact Me" })
            {
                // The menu is reopened for each entry, since tapping one leaves it.
                TestPhone.Do("tap ☰");
                Assert.Contains("email to ", TestPhone.Do("tap " + entry));
            }
        }
    }
}
