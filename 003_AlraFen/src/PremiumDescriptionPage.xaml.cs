/*
 * Shows the premium benefits for the running app edition inside a WebView. The constructor sets
 * the page title to the app name, picks an HTML benefit list by edition, and wraps it in a full
 * HTML page whose stylesheet resolves against a platform-supplied base URL. Tapping a web link
 * opens it outside the app instead of inside the WebView, and the OK button closes the page by
 * popping it off the navigation stack. Every benefit list gets an extra widget slideshow item on
 * Android only.
 */
using AlraFen.Enums;
using AlraFen.Interfaces;
using AlraFen.Models;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PremiumDescriptionPage : ContentPage
    {
        public PremiumDescriptionPage()
        {
            InitializeComponent();
            this.Title = AppSettings.CurrentAppNameText;
            // This runs after InitializeComponent because the named WebView field is only assigned
            // once the XAML has loaded.
            PremiumDescriptionPageWebView.Source = GenerateHtmlSource(GetPremiumDescriptionPageHtml());
        }

        #region Event Handlers

        void OkButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The returned task is not awaited, so the catch only sees exceptions thrown
                // before PopAsync returns its task.
                Navigation.PopAsync();
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region Public Methods

        public HtmlWebViewSource GenerateHtmlSource(string notificationDetailsHtml)
        {
            // The IBaseUrl implementation is resolved from the per-platform DependencyService
            // registration; its value becomes the base that the relative "default.css" link is
            // resolved against.
            var baseUrlProvider = DependencyService.Get<IBaseUrl>();
            // The fragment is concatenated without escaping, so callers must pass ready-made HTML
            // markup.
            return new HtmlWebViewSource
            {
                BaseUrl = baseUrlProvider.Get(),
                Html = "<html><head><link rel=\"stylesheet\" href=\"default.css\"></head>" + "<body id='welcome-body'>" + notificationDetailsHtml + "</body></html>"
            };
        }

        void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // A prefix check on "http" covers both http and https links; URLs with other schemes
            // are not cancelled and load in the WebView as usual.
            if (e.Url.StartsWith("http"))
            {
                try
                {
                    // Not awaited, so the catch only covers exceptions raised before the launch
                    // task is returned.
                    Launcher.OpenAsync(new Uri(e.Url));

                }
                catch (Exception ex)
                {

                }
                // Cancel is set even when the launch throws, so the WebView stays on the
                // description either way.
                e.Cancel = true;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Chooses the benefit list for the running app edition; an unlisted edition falls back to
        /// the Cytera list.
        /// </summary>
        public string GetPremiumDescriptionPageHtml()
        {
            switch (AppSettings.CurrentAppNameEnum)
            {
                // CountdownToTheMouse gets the same list as the default case, e.g. the "over 75
                // images" text.
                case AppNameEnum.CountdownToTheMouse:

                    return GetCyteraPremiumDescription();

                case AppNameEnum.CountdownToTheBeach:

                    return GetBeachCountdownPremiumDescription();

                case AppNameEnum.CountdownToTheMouseKids:

                    return GetCyteraKidsCountdownPremiumDescription();

                case AppNameEnum.UniversalStudiosCountdown:

                    return GetUniversalStudiosCountdownPremiumDescription();

                default:

                    return GetCyteraPremiumDescription();
            }
        }

        string GetCyteraPremiumDescription()
        {
            // The widget item is spliced in directly after the image-count item, so on Android it
            // becomes the second bullet. This is the only list that adds planning notifications,
            // planning resources and hints items.
            var premiumDescription = "\r\n<h3>Premium Includes...</h3>\r\n\r\n<ul>\r\n" +
"<li style='padding-bottom:10px'>Access to over 75 images to choose from</li>" + GetWidgetSlideshowIfItApplies() +
"<li style='padding-bottom:10px'>Planning Notifications - Planning notifications will send you notifications of all the important dates for things that need to be scheduled to make your vacation a huge success, such as Fastpass+ and Cytera Dining reservation booking windows.</li>\r\n" +
"<li style='padding-bottom:10px'>Access to Planning Resources - Planning resources provide helpful planning information for your upcoming Cytera World Vacation. They will help familiarize you with important aspects of your trip.</li>\r\n" +
"<li style='padding-bottom:10px'>Enables the full screen slideshow</li>\r\n" +
"<li style='padding-bottom:10px'>Ability to add as many groups and items to the packing list as you want</li>\r\n" +
"<li style='padding-bottom:10px'>Ability to upload your own photos</li>\r\n" +
"<li style='padding-bottom:10px'>Cytera World Hints, Tips and Fun Facts</li>\r\n" +
"</ul>\r\n";

            return premiumDescription;
        }

        string GetBeachCountdownPremiumDescription()
        {
            // The text of this list is identical to the kids list below; only the chosen method
            // differs.
            var premiumDescription = "\r\n<h3>Premium Includes...</h3>\r\n\r\n<ul>\r\n" +
"<li style='padding-bottom:10px'>Access to over 100 images to choose from</li>" + GetWidgetSlideshowIfItApplies() +
"<li style='padding-bottom:10px'>Enables the full screen slideshow</li>\r\n" +
"<li style='padding-bottom:10px'>Ability to add as many groups and items to the packing list as you want</li>\r\n" +
"<li style='padding-bottom:10px'>Ability to upload your own photos</li>\r\n" +
"</ul>\r\n";

            return premiumDescription;
        }

        string GetCyteraKidsCountdownPremiumDescription()
        {
            var premiumDescription = "\r\n<h3>Premium Includes...</h3>\r\n\r\n<ul>\r\n" +
"<li style='padding-bottom:10px'>Access to over 100 images to choose from</li>" + GetWidgetSlideshowIfItApplies() +
"<li style='padding-bottom:10px'>Enables the full screen slideshow</li>\r\n" +
"<li style='padding-bottom:10px'>Ability to add as many groups and items to the packing list as you want</li>\r\n" +
"<li style='padding-bottom:10px'>Ability to upload your own photos</li>\r\n" +
"</ul>\r\n";

            return premiumDescription;
        }

        string GetUniversalStudiosCountdownPremiumDescription()
        {
            // Same items as the beach list except for the lower image count.
            var premiumDescription = "\r\n<h3>Premium Includes...</h3>\r\n\r\n<ul>\r\n" +
"<li style='padding-bottom:10px'>Access to over 40 images to choose from</li>" + GetWidgetSlideshowIfItApplies() +
"<li style='padding-bottom:10px'>Enables the full screen slideshow</li>\r\n" +
"<li style='padding-bottom:10px'>Ability to add as many groups and items to the packing list as you want</li>\r\n" +
"<li style='padding-bottom:10px'>Ability to upload your own photos</li>\r\n" +
"</ul>\r\n";

            return premiumDescription;
        }

        public string GetWidgetSlideshowIfItApplies()
        {
            // Every other platform gets an empty string, so the list simply has one item fewer
            // there.
            if (Device.RuntimePlatform == Device.Android)
                return "<li style='padding-bottom:10px'>Enables widget slideshow</li>";
            else
                return "";
        }
        #endregion
    }
}
