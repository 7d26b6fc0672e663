/*
 * Event handlers for the main page: the first-run intro overlay, the notifications switch and
 * premium purchase overlay, store, share and help links, and the animated tiles that open other
 * pages. GetFirstTimeUseInfo shows the intro overlay while the questions are unanswered.
 * YesNo_Clicked and the date picker set the answer flags that Done_Clicked checks before it saves
 * the answers to AppSettings and pushes WelcomePage. In the free app, turning the notifications
 * switch on opens the purchase overlay. The purchase, restore and decline handlers then set the
 * switch to match the outcome, so it stays on only after a confirmed purchase or restore.
 */
using AlraFen.Models;
using AlraFen.Services;
using AlraFen.TabbedPagePackingList;
using System;
using AlraFen.Interfaces;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using StackLayout = Xamarin.Forms.StackLayout;
using Xamarin.Essentials;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System.Threading.Tasks;

namespace AlraFen
{
    public partial class MainPageNew : ContentPage
    {
        /// <summary>
        /// Shows platform-specific widget placement steps and offers a video instead. Only Android
        /// and iOS get a dialog; on any other platform the method does nothing. It is async void,
        /// so its caller, btnAddWidgetToHomeScreen_Clicked, does not wait for it.
        /// </summary>
        private async void AddWidgetToHomeScreen()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                bool answer = await DisplayAlert("Widget Instructions",
                    "\r\nThe version of android on this device requires you to place widgets manually, please follow the steps below.\r\n\r\n1. Open the widget selector on your device (for most devices this can be done by long pressing on an empty spot on your home screen)\r\n\r\n2. Find Widget by name\r\n    \"AlraFen\"\r\n            or \r\n\"Countdown To The Mouse\"\r\n\r\n3. Press and hold down on widget and move it to an open place on your home screen and release your finger.\r\n\r\n\r\n\r\nWould you rather watch a video on how to do this?", "Show me the video", "No thank you");

                // DisplayAlert returns true only when the first button, "Show me the video", is
                // chosen.
                if (answer)
                {
                    await Launcher.OpenAsync(new Uri("https://youtu.be/SNz7E5NR6Bc"));
                }
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                bool answer = await DisplayAlert("Widget Instructions",
                    "\r\nTo place the widget please follow the steps below.\r\n\r\n1. Open the widget selector on your device (for most devices this can be done by long pressing on an empty spot on your home screen)\r\n\r\n2. Press the (+) button in the top corner.\r\n\r\n3. Find Widget by name\r\n\"Countdown To The Mouse\"\r\n\r\n4. select the widget size that you want and click the add widget button at the bottom.\r\n\r\n\r\n\r\nWould you rather watch a video on how to do this?", "Show me the video", "No thank you");

                if (answer)
                {
                    await Launcher.OpenAsync(new Uri("https://youtu.be/It4HPx-YOT8"));
                }
            }
        }

        /// <summary>
        /// The analytics event is recorded only after sharing finishes without throwing. Any
        /// exception is reported to Crashes here, because in an async void method no caller could
        /// catch it.
        /// </summary>
        private async void Share_Clicked()
        {
            try
            {
                await DependencyService.Get<IXamarinEssentialsShare>().ShareAppStoreListing();
                Analytics.TrackEvent("Share Button");
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }

        }

        /// <summary>
        /// Runs the intro only while FirstTimeUseQuestionsAnswered is false. Once a Done handler
        /// sets it to true, later calls do nothing.
        /// </summary>
        private async void GetFirstTimeUseInfo()
        {
            if (AppSettings.FirstTimeUseQuestionsAnswered == false)
            {

                // Counts a new user only on the very first launch, not on every launch where the
                // questions are still unanswered.
                if (VersionTracking.IsFirstLaunchEver)
                {
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("New User");
                }

                await Task.Delay(300);
                // Sets the overlay's opacity to zero before making it visible, so it fades in over
                // 300 ms instead of appearing at full opacity first.
                await overlay.FadeTo(0, 1);
                overlay.IsVisible = true;
                await overlay.FadeTo(1, 300, Easing.SinIn);


            }
        }

        /// <summary>
        /// Picks the branch by the button's Text, so the captions must be exactly "YES" or "NO".
        /// The chosen button gets a 3-wide highlight border and the other goes back to a 1-wide
        /// dark gray one, so only one looks selected.
        /// </summary>
        private void YesNo_Clicked(object sender, EventArgs e)
        {
            switch (((Button)sender).Text)
            {
                case "YES":
                    btnYes.BorderColor = Color.FromHex("#00BCD4");
                    btnYes.BorderWidth = 3;
                    btnNo.BorderColor = Color.DarkGray;
                    btnNo.BorderWidth = 1;
                    AppSettings.CyteraHotel = true;

                    break;

                case "NO":
                    btnNo.BorderColor = Color.FromHex("#00BCD4");
                    btnNo.BorderWidth = 3;
                    btnYes.BorderColor = Color.DarkGray;
                    btnYes.BorderWidth = 1;
                    AppSettings.CyteraHotel = false;
                    break;
            }

            // Set after the switch whatever the caption was. A button with any other text still
            // counts the hotel question as answered, without changing CyteraHotel.
            popCyteraHotelSelected = true;
        }

        /// <summary>
        /// Sends the Done tap to the intro check for the current build. IsAlraFen builds need both
        /// answers; the others need only the date.
        /// </summary>
        private async void Done_Clicked(object sender, EventArgs e)
        {
            if (AppSettings.IsAlraFen)
            {
                HandleAlraFenIntro();
            }
            else
            {
                HandleBeachCountdownIntro();
            }
        }

        /// <summary>
        /// Cytera builds need both a date and a hotel answer before the intro can close.
        /// </summary>
        private async void HandleAlraFenIntro()
        {
            if (!popDateSelected || !popCyteraHotelSelected)
            {
                lblPopError.Text = "Please Answer The Questions Below";
                lblPopError.IsVisible = true;
                // Fades the error label out and back in over about 500 ms in total, so it draws
                // the eye even when it is already showing from an earlier tap.
                await lblPopError.FadeTo(0, 250, Easing.BounceIn);
                await lblPopError.FadeTo(1, 250, Easing.BounceOut);
            }
            else
            {
                // Hides the overlay and marks the questions answered so the intro does not return.
                // The departure date is read straight from the picker at this moment.
                overlay.IsVisible = false;
                AppSettings.FirstTimeUseQuestionsAnswered = true;
                AppSettings.DepartureDate = popDatePicker.Date;

                ShowWelcomePage();
            }
        }

        /// <summary>
        /// Needs only the date. CyteraHotel keeps whatever value it already had.
        /// </summary>
        private async void HandleBeachCountdownIntro()
        {
            if (!popDateSelected)
            {
                lblPopError.Text = "Please Answer The Question Below";
                lblPopError.IsVisible = true;
                await lblPopError.FadeTo(0, 250, Easing.BounceIn);
                await lblPopError.FadeTo(1, 250, Easing.BounceOut);
            }
            else
            {
                overlay.IsVisible = false;
                AppSettings.FirstTimeUseQuestionsAnswered = true;
                AppSettings.DepartureDate = popDatePicker.Date;

                ShowWelcomePage();
            }
        }

        /// <summary>
        /// The ImageButton's CommandParameter must be set, since ToString is called on it directly.
        /// A key that HelpModel does not know returns null, and then no alert is shown.
        /// </summary>
        public void Help_Tapped(object sender, EventArgs e)
        {
            var help = HelpModel.GetHelpDetails(((ImageButton)sender).CommandParameter.ToString());
            if (help != null)
            {
                DisplayAlert(help.Title, help.Message, help.Cancel);
            }     
        }

        public async void ShowWelcomePage()
        {
            // The flag is set before the push, so it is already true whenever the main page is
            // shown again.
            AppSettings.CheckForPastDueNotificationsOnMainPageLoad = true;

            await Navigation.PushAsync(new WelcomePage());
            
        }

        /// <summary>
        /// Does nothing while _pageLoad or _betweenConstructorAndOnAppearing is true. Switch
        /// changes made in those phases then open no purchase overlay and make no iOS notification
        /// calls.
        /// </summary>
        private async void ScSendNotifications_StateChanged(object sender, SwitchStateChangedEventArgs e)
        {
            if (!_pageLoad && !_betweenConstructorAndOnAppearing)
            {
                // Only the free app, and only a change to on, opens the purchase overlay. The
                // overlay starts at opacity zero and fades in after the product details are
                // fetched.
                if (!AppSettings.FullApp)
                {
                    if (scSendNotifications.IsOn == true) //notifications on
                    {
                        await PurchaseOverlayLayout.FadeTo(0, 0);
                        PurchaseService ps = new PurchaseService();
                        await ps.GetProductDetails();
                        PurchaseOverlayLayout.IsVisible = true;
                        await PurchaseOverlayLayout.FadeTo(1, 300);
                    }
                }
                
                // Runs for the full and the free app alike, after any overlay has been shown.
                DisableOrResetNotificationsIfIOS();
            }
        }

        /// <summary>
        /// Acts only on iOS. Switching off removes all pending notification requests; switching on
        /// resets the notifications through the platform helper.
        /// </summary>
        private void DisableOrResetNotificationsIfIOS()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                if (scSendNotifications.IsOn == false) //notifications off
                {
                    DependencyService.Get<INotificationHelper>().IOSRemoveAllPendingNotificationRequestsDependency();
                }
                else if (scSendNotifications.IsOn == true) //notifications on
                {
                    DependencyService.Get<INotificationHelper>().ResetNotificationsDependency();
                }
            }
        }

        /// <summary>
        /// Opens the store listing for the platform; every platform other than Android gets the App
        /// Store listing. If opening it throws, an alert asks the user to check the store by hand.
        /// </summary>
        private void CheckAppStoresForUpdate()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                try
                {
                    Launcher.OpenAsync(new Uri("https://play.google.com/store/apps/details?id=com.example.AlraFen"));
                }
                catch (Exception e)
                {
                    DisplayAlert("", "Sorry, but this device won't let us check for an update programmatically. Please check the Google Play Store to see if there is an update available.", "OK");
                }
            }
            else
            {
                try
                {
                    Launcher.OpenAsync(new Uri("https://apps.apple.com/us/app/countdown-to-the-mouse/id1494248558"));
                }
                catch (Exception e)
                {
                    DisplayAlert("", "Sorry, but this device won't let us check for an update programmatically. Please check the App Store to see if there is an update available.", "OK");
                }
            }
        }

        /// <summary>
        /// Cytera builds confirm the purchase first; if the user cancels, no purchase call is made
        /// and a canceled result is built locally so the same result handling and alert still run.
        /// </summary>
        private async void BtnPurchase_Clicked(object sender, EventArgs e)
        {
            // Defaults to true, so builds that are not IsAlraFen go straight to the purchase call
            // with no confirmation dialog.
            bool continuePurchase = true;

            if (AppSettings.IsAlraFen)
            {
                continuePurchase = await DisplayAlert("Cytera World Only", "You are about to purchase an app that only applies to Cytera World (Orlando, Florida). Please do not purchase this app for Disneyland (California), as the app does not apply to or include any content for it.", "Continue", "Cancel Purchase");
            }
            PurchaseResultsModel purchaseResults = new PurchaseResultsModel();
            if (continuePurchase)
            {
                PurchaseService ps = new PurchaseService();
                purchaseResults = await ps.PurchaseApplication(activityIndicator, "MainPage");
            }
            else
            {
                purchaseResults.Purchased = false;
                purchaseResults.ResponseDialogMessage = "Purchase Canceled!";
            }

            // After a purchase the overlay fades out and the switch is turned on. Otherwise the
            // switch is forced off, so notifications are never left on without a purchase.
            if (purchaseResults.Purchased)
            {
                await PurchaseOverlayLayout.FadeTo(0, 300);
                PurchaseOverlayLayout.IsVisible = false;
                scSendNotifications.IsOn = true;
            }
            else
            {
                //confirm notifications toggled off
                scSendNotifications.IsOn = false;
            }


            // The result alert runs for success, failure and local cancel alike. The message comes
            // from the service or from the canceled result built above.
            await DisplayAlert(purchaseResults.ResponseDialogTitle, purchaseResults.ResponseDialogMessage, "OK");
        }

        /// <summary>
        /// Declining closes the overlay and turns the switch off, so the on state set by the tap
        /// that opened the overlay is undone.
        /// </summary>
        private async void BtnNoThankYou_Clicked(object sender, EventArgs e)
        {
            await PurchaseOverlayLayout.FadeTo(0, 300);
            PurchaseOverlayLayout.IsVisible = false;

            //confirm notifications toggled off
            scSendNotifications.IsOn = false;
        }

        private void ShowIncludedWithPremium(object sender, EventArgs e)
        {
            Navigation.PushAsync(new PremiumDescriptionPage());
        }

        private void TermsofUseandPrivacyPolicy_Tapped(object sender, EventArgs e)
        {
            Launcher.OpenAsync(new Uri("https://www.app-site.example/privacy-policy-and-terms-of-use"));
        }

        /// <summary>
        /// Restores a past purchase: if one is found, the overlay closes, the switch turns on and a
        /// confirmation is shown. If not, the switch turns off and the user is offered a contact
        /// email to the developer.
        /// </summary>
        private async void CheckForPreviousPurchase(object sender, EventArgs e)
        {
            PurchaseService ps = new PurchaseService();
            if (await ps.WasItemPurchased())
            {
                await PurchaseOverlayLayout.FadeTo(0, 300);
                PurchaseOverlayLayout.IsVisible = false;

                scSendNotifications.IsOn = true;
                await DisplayAlert("Confirmed!", "Your purchase has been reinstated.", "OK");
            }
            else
            {
                //confirm notifications toggled off
                scSendNotifications.IsOn = false;
                if (await DisplayAlert("Purchase Not Found!", "We could not find your previous purchase would you like to contact the developer?", "Contact Developer", "No Thank You"))
                {
                    await EmailService.SendContactDeveloperEmail();
                }
            }
        }

        

        /// <summary>
        /// Every tile handler casts sender with "as", so the tapped view must be a StackLayout. It
        /// shrinks to 0.8 and back over 50 ms each way before opening its page. This one opens the
        /// notification list page.
        /// </summary>
        private async void OpenPlanningResourcesPage_Tapped(object sender, EventArgs e)
        {
            await (sender as StackLayout).ScaleTo(.8, 50);
            await (sender as StackLayout).ScaleTo(1, 50);
            OpenNotificationListPage();
        }

        private async void OpenPackingListPage_Tapped(object sender, EventArgs e)
        {
            await (sender as StackLayout).ScaleTo(.8, 50);
            await (sender as StackLayout).ScaleTo(1, 50);
            OpenPackingListPage();
        }

        /// <summary>
        /// PackingListTabbedPage is built with String.Empty. The push is not awaited.
        /// </summary>
        private void OpenPackingListPage()
        {
            Navigation.PushAsync(new PackingListTabbedPage(String.Empty));
        }



        private async void OpenSetPhotosPage_Tapped(object sender, EventArgs e)
        {
            await (sender as StackLayout).ScaleTo(.8, 50);
            await (sender as StackLayout).ScaleTo(1, 50);
            OpenImageLayoutPage();
        }

        private async void OpenFullScreenSlideshowPage_Tapped(object sender, EventArgs e)
        {
            await (sender as StackLayout).ScaleTo(.8, 50);
            await (sender as StackLayout).ScaleTo(1, 50);
            OpenFullScreenSlideshowPage();
        }

        /// <summary>
        /// Opens the page from OpenBlogRssFeedPage after the same tap bounce.
        /// </summary>
        private async void OpenCyteraNewsPage_Tapped(object sender, EventArgs e)
        {
            await (sender as StackLayout).ScaleTo(.8, 50);
            await (sender as StackLayout).ScaleTo(1, 50);
            OpenBlogRssFeedPage();
        }

        private void btnAddWidgetToHomeScreen_Clicked(object sender, EventArgs e)
        {
            AddWidgetToHomeScreen();
        }

        /// <summary>
        /// ColorChooserOpen blocks a second colour popup while one is still awaited, and is cleared
        /// when it closes. Content must be an AbsoluteLayout, or the cast throws.
        /// </summary>
        private async void ColorOptionsButton_Clicked(object sender, EventArgs e)
        {
            if (!ColorChooserOpen)
            {
                ColorChooserOpen = true;
                await DisplayPopUp.ChangeColorCancel((AbsoluteLayout)Content);
                ColorChooserOpen = false;
            }
        }

        /// <summary>
        /// Same tap bounce as the other tiles, then opens the trivia page.
        /// </summary>
        private async void OpenTriviaPage_Tapped(object sender, EventArgs e)
        {
            await (sender as StackLayout).ScaleTo(.8, 50);
            await (sender as StackLayout).ScaleTo(1, 50);
            OpenTriviaPage();
        }
    }
}
