/*
 * Shows one notification's details in a WebView, either as a remote page or as locally generated
 * HTML, and covers the purchase overlay, help popups and the page's back navigation. The
 * constructor picks the detail record and sets up bindings. OnAppearing then chooses the content
 * source, checking the connection type and, on cellular, asking the user first. When the page was
 * opened from a notification, OnAppearing also builds the pages that sit behind it. The purchase
 * and restore handlers fade out PurchaseOverlayLayout once they succeed.
 */
using AlraFen.Enums;
using AlraFen.Interfaces;
using AlraFen.Models;
using AlraFen.Services;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationDetailsPage : ContentPage
    {
        /// <summary>
        /// Detail record the page shows; OnAppearing, GenerateHtmlSource and GetDisclamer read its
        /// fields, so the constructor must set it before any of them run.
        /// </summary>
        public NotificationDetailsModel _notificationDetail;
        /// <summary>
        /// Copied from the constructor's comingFromNotification argument; OnAppearing uses it to
        /// build the back stack once and then clears it.
        /// </summary>
        public bool _cameFromNotification;
        public string _indent = "     ";

        public NotificationDetailsPage(NotificationDetailsModel notificationDetail, string renderNotificationName = null, bool comingFromNotification = false, bool showContentIfNotPaid = true)
        {
            InitializeComponent();

            if (notificationDetail != null)
            {
                _notificationDetail = notificationDetail;
            }
            else
            {
                // With no record passed in, the page looks up the first detail returned for
                // renderNotificationName.
                _notificationDetail = NotificationAppService.GetNotificationDetails(renderNotificationName, false).FirstOrDefault();

                if (_notificationDetail == null)
                {
                    // If that name matches nothing, it falls back to the first entry of the
                    // unfiltered lookup and records an analytics event holding the requested name.
                    _notificationDetail = NotificationAppService.GetNotificationDetails(null, true).FirstOrDefault();
                    var eventDictionary = new Dictionary<string, string>
                    {
                        { nameof(_cameFromNotification), _cameFromNotification.ToString() },
                        { nameof(renderNotificationName), renderNotificationName }
                    };
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("NotificationDetailsPage NULL 49", eventDictionary);
                }
            }

            _cameFromNotification = comingFromNotification;

            PurchaseOverlayLayout.BindingContext = new AppSettingsModel();
            overlay.BindingContext = new AppSettingsModel();
            if (!AppSettings.FullApp && _notificationDetail.NotificationType == NotificationTypeEnum.PushNews | showContentIfNotPaid)
            {
                PurchaseOverlayLayout.IsVisible = false;
            }

            // Page-level bindings go to the detail record, while the two overlays each get their
            // own AppSettingsModel.
            BindingContext = _notificationDetail;
        }

        protected override async void OnAppearing()
        {
            var notificationUrl = string.Empty;

            // The remote URL is used only when one is set and internet access is reported. On WiFi
            // it is used directly; on any other connection the user must choose it in the
            // data-charges popup.
            if (!string.IsNullOrWhiteSpace(_notificationDetail.PlanningResourceUrl) && Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                if (Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi))
                {
                    notificationUrl = _notificationDetail.PlanningResourceUrl;
                }
                else
                {
                    if (await DisplayPopUp.OkCancelRemember((AbsoluteLayout)Content, PopUpTypeEnum.OkCancelRememberDataCharges, "Cellular Data", "When using a cellular data connection data charges may apply through your data service provider.\n\nContinue with...", "Enhanced Online Content\ndata charges may apply", "Offline Content"))
                    {
                        notificationUrl = _notificationDetail.PlanningResourceUrl;
                    }
                }
            }

            // notificationUrl stays empty when there is no URL, when there is no internet, or when
            // the user picks offline content, and every one of those cases falls through to
            // generated HTML.
            if (string.IsNullOrWhiteSpace(notificationUrl))
            {
                if (!string.IsNullOrWhiteSpace(_notificationDetail.PlanningResourceUrl))
                {
                    // The not-connected label shows only when a remote page existed but was not
                    // loaded, not when the record has no URL at all.
                    lblNotConnected.IsVisible = true;
                }

                NotificationDetailWebView.VerticalOptions = LayoutOptions.FillAndExpand;
                NotificationDetailWebView.HorizontalOptions = LayoutOptions.FillAndExpand;
                NotificationDetailWebView.Source = GenerateHtmlSource(_notificationDetail.NotificationDetailsHtml);
            }
            else
            {
                var currentWebview = "";
                if (NotificationDetailWebView.Source != null)
                {
                    // The as cast yields null when the current source is generated HTML, so
                    // switching from offline HTML to the remote page always reloads.
                    currentWebview = (NotificationDetailWebView.Source as UrlWebViewSource)?.Url;
                }

                // Comparing URLs means that coming back to the page, for example from
                // PremiumDescriptionPage, does not reload a remote page that is already showing.
                if (currentWebview != notificationUrl)
                {
                    // The page padding and WebView margin are cleared only for remote pages;
                    // generated HTML keeps the layout's spacing.
                    Padding = 0;
                    NotificationDetailWebView.Margin = 0;
                    NotificationDetailWebView.Source = new UrlWebViewSource
                    {
                        Url = notificationUrl
                    };
                }
            }

            headerLabel.Text = _notificationDetail.Name;
            Title = _notificationDetail.Name;

            if (_cameFromNotification)
            {
                // When opened from a notification, a list page is inserted beneath this page so
                // that Back leads somewhere: the photo grid for the unlock notice, or
                // DetailsListTabbedPage(2) for any other notice.
                if (_notificationDetail.NameId == "UnlockSlideshowAndPhotos")
                {
                    Navigation.InsertPageBefore(new PhotoGridPage(""), this);
                }
                else
                {
                    Navigation.InsertPageBefore(new DetailsListTabbedPage(2), this);
                }

                if (Navigation.NavigationStack.FirstOrDefault() != null)
                {
                    // The bottom of the stack is then made MainPageNew, unless it already is one.
                    if (Navigation.NavigationStack.First().GetType() != typeof(MainPageNew))
                    {
                        Navigation.InsertPageBefore(new MainPageNew(), Navigation.NavigationStack.First());
                    }
                }
                else
                {
                    var eventDictionary = new Dictionary<string, string>
                        {
                        { nameof(_cameFromNotification), _cameFromNotification.ToString() },
                        { "_notificationDetail.NameId", _notificationDetail.NameId }
                        };
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("NotificationDetailsPage NULL 143", eventDictionary);
                }

                // Cleared so that later OnAppearing calls, after returning from a pushed page, do
                // not insert the same pages again.
                _cameFromNotification = false;
            }

            var p = new PurchaseService();
            await p.GetProductDetails();
        }

        public void Help_Tapped(object sender, EventArgs e)
        {
            // The sender must be an ImageButton with a non-null CommandParameter; otherwise the
            // cast or the ToString call throws.
            var imageButton = (ImageButton)sender;
            var helpDetails = HelpModel.GetHelpDetails(imageButton.CommandParameter.ToString());
            if (helpDetails != null)
            {
                DisplayAlert(helpDetails.Title, helpDetails.Message, helpDetails.Cancel);
            }
        }

        private void NotificationDetailWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // Navigation is left alone for the site prefix and for URLs containing either host
            // marker. Every other URL is stopped in the WebView: about:blank and ding.wix.com are
            // dropped silently, and the rest are handed to the system launcher.
            if (!e.Url.StartsWith("https://www.parkplanner.example") && !e.Url.Contains("AlraFen.iOS.app") && !e.Url.Contains("social-blog.wix.com"))
            {
                try
                {
                    if (e.Url.StartsWith("about:blank") || e.Url.StartsWith("https://ding.wix.com"))
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        Launcher.OpenAsync(new Uri(e.Url));
                        e.Cancel = true;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions thrown inside the try, such as a URL that new Uri cannot parse,
                    // are reported to crash tracking instead of breaking navigation.
                    Crashes.TrackError(ex);
                }
            }
        }

        private void NotificationDetailWebView_Navigated(object sender, WebNavigatedEventArgs e)
        {

        }

        protected override bool OnBackButtonPressed()
        {
            // The hardware back button first steps back through the WebView's history and leaves
            // the page only when that history is empty.
            if (NotificationDetailWebView.CanGoBack == true)
            {
                NotificationDetailWebView.GoBack();
                return true;
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }

        public HtmlWebViewSource GenerateHtmlSource(string notificationDetailsHtml)
        {
            // Null, empty or whitespace-only content is replaced by the no-offline-content
            // message, so the template always has a body.
            if (string.IsNullOrWhiteSpace(notificationDetailsHtml))
            {
                notificationDetailsHtml = "<h3>Sorry, there is no offline content for this notification.";
            }

            var htmlWebViewSource = new HtmlWebViewSource();
            // The platform's IBaseUrl service supplies the base URL that the relative default.css
            // and default.js links resolve against.
            htmlWebViewSource.BaseUrl = DependencyService.Get<IBaseUrl>().Get();
            // The content is inserted as raw markup between the header and the scroll hint, so any
            // tags in notificationDetailsHtml are rendered as given.
            htmlWebViewSource.Html =
            @"
<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN'>
<html>
<head>
<link rel=""stylesheet"" href=""default.css"">
<script src='default.js'></script>
</head>
<body id='body' onload='init()' onscroll ='fadeOutScrollDownForMore()'>

<div id='notificationDetailsHeader'>

    <div id='lastAccurate'>Last Updated " + _notificationDetail.NotificationDetailsLastUpdated + @"
    </div>

    <div id='resizeTextButtons'>
    <button id='plustext' alt='Increase text size' onclick='resizeText(1)'>+</button>
    <button id='minustext' alt='Decrease text size' onclick='resizeText(-1)'>-</button>
    </div>
<div id='spaceBelowHeader'></div>
</div>
" + notificationDetailsHtml + @"<div id='scrollDownForMore'>Scroll down for more!</div>" + GetDisclamer() +
            @"</body></html>";

            return htmlWebViewSource;
        }

        public HtmlWebViewSource GenerateOffLineHtmlSource()
        {
            // Builds the same template as GenerateHtmlSource but with an empty header and the
            // fixed no-offline-content message, so no detail content is rendered.
            var notificationDetailsHtml = "<h3>Sorry, there is no offline content for this notification.";

            var htmlWebViewSource = new HtmlWebViewSource();
            htmlWebViewSource.BaseUrl = DependencyService.Get<IBaseUrl>().Get();
            htmlWebViewSource.Html =
            @"
<!DOCTYPE HTML PUBLIC '-//W3C//DTD HTML 4.0 Transitional//EN'>
<html>
<head>
<link rel=""stylesheet"" href=""default.css"">
<script src='default.js'></script>
</head>
<body id='body' onload='init()' onscroll ='fadeOutScrollDownForMore()'>

<div id='notificationDetailsHeader'>

</div>
" + notificationDetailsHtml + @"<div id='scrollDownForMore'>Scroll down for more!</div>" + GetDisclamer() +
            @"</body></html>";

            return htmlWebViewSource;
        }

        /// <summary>
        /// Returns the disclaimer paragraph only for the CountdownToTheMouse app variant,
        /// and never for the two reminders listed here.
        /// </summary>
        public string GetDisclamer()
        {
            var hideDisclamerFor = new List<string>
            {
                "ExciteYourGoingToCytera",
                "ExciteOnlyOneDayLeft"
            };

            if (hideDisclamerFor.Contains(_notificationDetail.NameId) || AppSettings.CurrentAppNameEnum != AppNameEnum.CountdownToTheMouse)
            {
                return string.Empty;
            }
            else
            {
                return @"
<p id='disclamer'>
SyveDex App is not affiliated with, endorsed by, or in any other way associated with The Walt Cytera Company. 
For Official Cytera information, please visit the <a href='https://disneyworld.cytera.go.com'>Official Cytera Website</a>.
</p>";
            }
        }

#pragma warning disable RCS1046, RCS1090, RCS1168
        private async void BtnPurchase_Clicked(object sender, EventArgs e)
        {
            var displayPrompt = true;

            // Only the IsAlraFen variant shows the scope warning first; choosing Cancel Purchase
            // skips the purchase service and builds a canceled result locally.
            if (AppSettings.IsAlraFen)
            {
                displayPrompt = await DisplayAlert("Cytera World Only", "You are about to purchase an app that only applies to Cytera World (Orlando, Florida). Please do not purchase this app for Disneyland (California), as the app does not apply to or include any content for it.", "Continue", "Cancel Purchase");
            }

            PurchaseResultsModel purchaseResults = new PurchaseResultsModel();
            if (displayPrompt)
            {
                var c = new PurchaseService();
                purchaseResults = await c.PurchaseApplication(activityIndicator, "Notification Details");
            }
            else
            {
                purchaseResults.Purchased = false;
                purchaseResults.ResponseDialogMessage = "Purchase Canceled!";
            }

            // A successful purchase fades the overlay to transparent over 500 ms and then hides
            // it.
            if (purchaseResults.Purchased)
            {
                await PurchaseOverlayLayout.FadeTo(0, 500);
                PurchaseOverlayLayout.IsVisible = false;
            }

            // The closing alert is shown whatever the outcome, using the title and message held in
            // the result.
            await DisplayAlert(purchaseResults.ResponseDialogTitle, purchaseResults.ResponseDialogMessage, "OK");
        }

        private async void BtnNoThankYou_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private void ShowIncludedWithPremium(object sender, EventArgs e)
        {
            Navigation.PushAsync(new PremiumDescriptionPage());
        }

        /// <summary>
        /// Restore flow: a purchase found by the service removes the overlay in the same way a new
        /// purchase does, and a purchase not found lets the user email the developer.
        /// </summary>
        private async void CheckForPreviousPurchase(object sender, EventArgs e)
        {
            var p = new PurchaseService();
            var wasARestoredPurchase = await p.WasItemPurchased();

            if (wasARestoredPurchase)
            {
                await PurchaseOverlayLayout.FadeTo(0, 500);
                PurchaseOverlayLayout.IsVisible = false;
                await DisplayAlert("Confirmed!", "Your purchase has been reinstated.", "OK");
            }
            else
            {
                if (await DisplayAlert("Purchase Not Found!", "We could not find your previous purchase would you like to contact the developer?", "Contact Developer", "No Thank You"))
                {
                    await EmailService.SendContactDeveloperEmail();
                }
            }
        }

        /// <summary>
        /// Runs on the main thread and calls the base back handler, not this page's override, so
        /// the WebView history is skipped and the page is popped directly.
        /// </summary>
        private void myBackButton_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                base.OnBackButtonPressed();
                await Navigation.PopAsync();
            });
        }

#pragma warning restore RCS1046, RCS1090, RCS1168
    }
}
