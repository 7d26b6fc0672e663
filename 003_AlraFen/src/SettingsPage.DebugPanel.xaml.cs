/*
 * Debug and test-panel handlers for the settings page, each wired to a control and acting on its
 * own. They flip or reset values held by AppSettings, Preferences, PdfSettings and DisplayPopUp,
 * query App Center Push and the install id, and forward notification work to the platform
 * INotificationHelper obtained through DependencyService. The blog-notification handlers call
 * RssService and NotificationAppService. On a null feed or an exception they start App Center with
 * Analytics and Crashes, then report the device and network state.
 */
using AlraFen.Enums;
using AlraFen.Interfaces;
using AlraFen.Models;
using AlraFen.Services;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Push;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen
{
    public partial class SettingsPage : ContentPage
    {
        /// <summary>
        /// Compares the typed code case-insensitively under the current culture. A match turns on
        /// the full app and both notification settings and syncs their switches; anything else
        /// shows an invalid alert. Either way the lowercased code is sent to Analytics, under the
        /// key "Activated" or "INVALID" so the two outcomes can be told apart.
        /// </summary>
        private void btnActivatePremiumWithCode_Clicked(object sender, EventArgs e)
        {
            // Empty or whitespace-only input does nothing: no alert and no analytics event.
            if (string.IsNullOrWhiteSpace(entActivationCode.Text))
                return;

            if (entActivationCode.Text.Equals("ACTIVATION_CODE_PLACEHOLDER", StringComparison.CurrentCultureIgnoreCase))
            {
                AppSettings.FullApp = true;
                AppSettings.SendNotifications = true;
                AppSettings.SendVacationTips = true;
                // The switches are set here so the page shows the settings just written.
                scSendNotifications.IsToggled = true;
                scSendVacationTips.IsToggled = true;

                // DisplayAlert is not awaited, so the analytics event below is sent while the
                // alert is still open.
                DisplayAlert("Activation Successful!", "Premium version unlocked, enjoy!", "Close");

                var appCenterEventValues = new Dictionary<string, string>
                {
                    { "Activated", entActivationCode.Text.ToLower() }
                };
                Analytics.TrackEvent("btnActivatePremiumWithCode_Clicked", appCenterEventValues);
            }
            else
            {
                DisplayAlert("Not Activated", "The code you entered is invalid", "Close");

                var appCenterEventValues = new Dictionary<string, string>
                {
                    { "INVALID", entActivationCode.Text.ToLower() }
                };
                Analytics.TrackEvent("btnActivatePremiumWithCode_Clicked", appCenterEventValues);
            }
        }

        /// <summary>
        /// Clears the do-not-show-again flag for these three pop-up types so they can appear again;
        /// other pop-up types keep their flag.
        /// </summary>
        private void ResetDontShowAgain_Click(object sender, EventArgs e)
        {
            DisplayPopUp.SetDontShowAgain(false, PopUpTypeEnum.AddUserDevicePhoto);
            DisplayPopUp.SetDontShowAgain(false, PopUpTypeEnum.DeleteUserDevicePhoto);
            DisplayPopUp.SetDontShowAgain(false, PopUpTypeEnum.OkCancelRememberDataCharges);
        }

        /// <summary>
        /// Creates a fresh PurchaseService, awaits its purchase id and shows it in the entry; as an
        /// async void handler, an exception from the call is not caught here.
        /// </summary>
        private async void GetPurchaseId_Clicked(object sender, EventArgs e)
        {
            PurchaseService purchaseService = new PurchaseService();
            string purchaseInfo = await purchaseService.GetPurchaseId();

            this.entPurchaseId.Text = purchaseInfo;
        }

        /// <summary>
        /// Returns App Center's Push enabled state as reported by Push.IsEnabledAsync.
        /// </summary>
        async Task<bool> IsPushEnabledAsync()
        {
            return await Push.IsEnabledAsync();
        }

        private async void Checkeds_Clicked(object sender, EventArgs e)
        {
            bool isEnabled = await Microsoft.AppCenter.Push.Push.IsEnabledAsync();

            // Both values are awaited before the alert opens, and the install id is appended right
            // after its label with no separator.
            await DisplayAlert("Push Status", $"Push.IsEnabledAsync() = {isEnabled}\nAppCenter.GetInstallIdAsync()" + await Microsoft.AppCenter.AppCenter.GetInstallIdAsync(), "OK");
        }

        /// <summary>
        /// Leaving either the start or the finish time picker makes the platform notification
        /// helper reset notifications, so both handlers make the same call.
        /// </summary>
        private void StartTimePicker_Unfocused(object sender, FocusEventArgs e)
        {
            DependencyService.Get<INotificationHelper>().ResetNotificationsDependency();
        }

        private void FinishTimePicker_Unfocused(object sender, FocusEventArgs e)
        {
            DependencyService.Get<INotificationHelper>().ResetNotificationsDependency();
        }

        private void btnResetFreePhotos_Clicked(object sender, EventArgs e)
        {
            // Replacing the list with an empty one clears the record of unlocked images.
            AppSettings.UnlockedImages = new List<string>();
        }

        private void btnResetSlideshowCredits_Clicked(object sender, EventArgs e)
        {
            // Zeroes the rewarded-ad credits and relocks the slideshow in one step.
            AppSettings.RewardedAdSlideshowCredits = 0;
            AppSettings.SlideshowUnlocked = false;
        }

        /// <summary>
        /// The label text is chosen from the current AppSettings.IsOutOfUSATestMode value: "On"
        /// when set, "OFF" otherwise.
        /// </summary>
        private void SetIsOutOfUSATestModeButtonText(bool IsOutOfUSATestMode)
        {
            if (AppSettings.IsOutOfUSATestMode)
            {
                btnIsOutOfUSATestMode.Text = "IsOutOfUSATestMode - On";
            }
            else
            {
                btnIsOutOfUSATestMode.Text = "IsOutOfUSATestMode - OFF";
            }
        }

        private void btnIsOutOfUSATestMode_Clicked(object sender, EventArgs e)
        {
            // The stored flag is toggled first so the label update that follows reads the new
            // value.
            AppSettings.IsOutOfUSATestMode = !AppSettings.IsOutOfUSATestMode;
            SetIsOutOfUSATestModeButtonText(AppSettings.IsOutOfUSATestMode);
        }

        private void DisplayIOSNotifications_Clicked(object sender, EventArgs e)
        {
            // The pending-notification query is requested only on iOS; on other platforms this
            // button does nothing.
            if (Device.RuntimePlatform == Device.iOS)
            {
                DependencyService.Get<INotificationHelper>().IOSGetPendingNotificationRequestsAsyncDependency();
            }
        }

        private void DebugResetAllNotifications_Clicked(object sender, EventArgs e)
        {
            DependencyService.Get<INotificationHelper>().DebugResetAllNotificationsDependency();
        }

        /// <summary>
        /// Fetches the new RSS posts and, for each one, removes its blog notification and marks it
        /// undelivered by title, then empties both title lists. A null result is logged as an
        /// Analytics event rather than thrown, and the lists are still cleared afterwards.
        /// </summary>
        private async void ClearBlogNotificationsButton_Click(object sender, EventArgs e)
        {
            try
            {
                var rssPosts = await RssService.GetNewPosts();

                if (rssPosts != null)
                {
                    foreach (var post in rssPosts)
                    {
                        NotificationAppService.RemoveBlogPostNotification(post.Title);
                        NotificationAppService.SetNotificationDelivered(post.Title, false);
                    }
                }
                else
                {
                    // Starts App Center with the Android and iOS secrets and the Analytics and
                    // Crashes services before the event is tracked.
                    AppCenter.Start("android=" + AppSettings.AppCenterSecretAndroid +
                                  ";ios=" + AppSettings.AppCenterSecretIos,
                                  typeof(Analytics), typeof(Crashes));

                    Dictionary<string, string> properties = new Dictionary<string, string>
                    {
                        {"IN GetBlogFeedXml", "" },
                        { "NetworkAccess", Connectivity.NetworkAccess.ToString() },
                        { "DeviceInfoManufacturer", DeviceInfo.Manufacturer },
                        { "DeviceInfoName", DeviceInfo.Name },
                        { "DeviceInfoModel", DeviceInfo.Model }
                    };
                    Analytics.TrackEvent("ERROR blogPosts ClearBlogNotificationsButton_Click NULL", properties);
                }

                // These lists are emptied only after the per-post calls finish, and not at all if
                // anything above throws, since control then jumps to the catch.
                NotificationAppService.BlogNotifications = new List<string>(); //Clear after removed
                RssService.ViewedBlogTitles = new List<string>();//Clear after removed
            }
            catch (Exception ex)
            {
                // Any failure, including one from GetNewPosts, is sent to Crashes with the
                // exception text and device details instead of escaping the async void handler.
                AppCenter.Start("android=" + AppSettings.AppCenterSecretAndroid +
                                  ";ios=" + AppSettings.AppCenterSecretIos,
                                  typeof(Analytics), typeof(Crashes));

                Dictionary<string, string> properties = new Dictionary<string, string>
                {
                    {"ERROR ClearBlogNotificationsButton_Click", "" },
                    { "ExceptionToString", ex.ToString() },
                    { "NetworkAccess", Connectivity.NetworkAccess.ToString() },
                    { "DeviceInfoManufacturer", DeviceInfo.Manufacturer },
                    { "DeviceInfoName", DeviceInfo.Name },
                    { "DeviceInfoModel", DeviceInfo.Model }
                };
                Crashes.TrackError(ex, properties);
            }

        }

        /// <summary>
        /// Turns new blog posts into notifications; a failure is reported to Crashes the same way
        /// as in the clear handler.
        /// </summary>
        private void CreateBlogNotificationsButton_Click(object sender, EventArgs e)
        {
            try
            {
                NotificationAppService.ConvertNewBlogPostsToNotifications();
            }
            catch (Exception ex)
            {
                AppCenter.Start("android=" + AppSettings.AppCenterSecretAndroid +
                                  ";ios=" + AppSettings.AppCenterSecretIos,
                                  typeof(Analytics), typeof(Crashes));

                Dictionary<string, string> properties = new Dictionary<string, string>
                {
                    {"ERROR CreateBlogNotificationsButton_Click", "" },
                    { "ExceptionToString", ex.ToString() },
                    { "NetworkAccess", Connectivity.NetworkAccess.ToString() },
                    { "DeviceInfoManufacturer", DeviceInfo.Manufacturer },
                    { "DeviceInfoName", DeviceInfo.Name },
                    { "DeviceInfoModel", DeviceInfo.Model }
                };
                Crashes.TrackError(ex, properties);
            }
        }

        private void myBackButton_Clicked(object sender, EventArgs e)
        {
            // Runs on the main thread: calls the page's back-button hook, ignoring its result,
            // then pops this page off the navigation stack.
            Device.BeginInvokeOnMainThread(async () =>
            {
                OnBackButtonPressed();
                await Navigation.PopAsync();
            });
        }

        void Button_Clicked(object sender, System.EventArgs e)
        {
            // Sets the three intro-step preferences to false so each step counts as not completed.
            Preferences.Set("IntroStepComplete1", false);
            Preferences.Set("IntroStepComplete2", false);
            Preferences.Set("IntroStepComplete3", false);
        }

        private void btnResetChecklistPDFNotUsed_Clicked(object sender, EventArgs e)
        {
            // Clears both PDF usage flags, for printing and for sending.
            PdfSettings.UserHasUsedPrintPdf = false;
            PdfSettings.UserHasUsedSendPdf = false;
        }
    }
}
