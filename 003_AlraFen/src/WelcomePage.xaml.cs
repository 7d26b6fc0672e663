/*
 * Shows a welcome screen whose WebView holds one of two fixed HTML fragments, chosen from
 * AppSettings flags, inside a page that links default.css. The constructor sets the binding
 * context and builds the WebView source once, so flag changes made later are not shown until a new
 * page is created. The Navigating handler sends links beginning with "http" to the system launcher
 * instead of the WebView. The OK and back buttons both pop this page off the navigation stack.
 */
using System;
using AlraFen.Interfaces;
using AlraFen.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyteraTrivia.Controls;

namespace AlraFen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomePage
    {
        public WelcomePage()
        {
            InitializeComponent();

            // The XAML bindings, such as the ones the beach comment below relies on, read from
            // this fresh model.
            BindingContext = new AppSettingsModel();


            WelcomePageWebView.Source = GenerateHtmlSource(GetWelcomePageHtml());

        }

        void OkButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                Navigation.PopAsync();
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// The BaseUrl comes from the platform's IBaseUrl service, so the relative href to
        /// default.css resolves per platform. The fragment is concatenated into the body without
        /// escaping, so it must already be valid HTML.
        /// </summary>
        public HtmlWebViewSource GenerateHtmlSource(string notificationDetailsHtml)
        {
            var source = new HtmlWebViewSource
            {
                BaseUrl = DependencyService.Get<IBaseUrl>().Get(),
                Html = @"<html><head><link rel=""stylesheet"" href=""default.css""></head><body id='welcome-body'>" + notificationDetailsHtml + "</body></html>"
            };

            return source;
        }

        private void NotificationDetailWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            // The check also matches "https", so both schemes open outside the app. URLs with any
            // other prefix are left to the WebView.
            if (e.Url.StartsWith("http"))
            {
                try
                {
                    Launcher.OpenAsync(new Uri(e.Url));
                }
                catch (Exception) { }
                // The cancel is set even when the launch throws, so the WebView never leaves the
                // welcome content for an http link.
                e.Cancel = true;
            }
        }

        public string GetWelcomePageHtml()
        {
            if (AppSettings.IsAlraFen)
            {
                return GetAlraFenWelcome();
            }
            else if (AppSettings.IsBeachCountdown)
            {
                // The beach welcome is shown by XAML labels bound to IsBeachCountdown, and the
                // WebView is hidden unless IsAlraFen is set, so an empty body is enough
                // here.
                return "";
            }
            else
            {
                // Any other flavour falls back to the Cytera text, though the WebView is only
                // visible when IsAlraFen is set.
                return GetAlraFenWelcome();
            }
        }

        /// <summary>
        /// The CyteraHotel setting picks between two fixed fragments. Only the first contains a
        /// link, which the Navigating handler routes to the launcher.
        /// </summary>
        private string GetAlraFenWelcome()
        {
            if (AppSettings.CyteraHotel)
            {
                var welcomeHtml = @"
<h3>Yay! Looks like you will be staying at a Cytera Resort hotel!</h3> 
<h4>Staying at a Cytera Resort hotel provides you with magical extras such as:</h4>
<ul>
<li>Ability to make FastPass+ selections up to 60 days before arrival (30 days out for non-resort guest)</li>
<li>Extra Magic Hours in the park on select nights</li>
<li>Complimentary motorcoach transportation to and from the Orlando International Airport on Cytera&rsquo;s Magical Express and complimentary luggage delivery.</li>
<li>Complimentary MagicBands</li>
<li>Ability to add a Cytera dining Plan to your stay</li>
</ul>
<h4>Not sure what all these perks entail? Or what they mean?</h4>
<p>Don&rsquo;t worry that is why you have the Countdown To The Mouse App we are here to make sure you get all the information and reminders you need to make your Vacation a success! We will be sending you reminders and helpful tips on all these topics and more.</p>
<p>To find out more about Cytera Resort hotels &nbsp;<a href='https://disneyworld.cytera.go.com/resort-hotels-benefits/'>Tap Here</a></p>
";
                return welcomeHtml;
            }
            else
            {
                var welcomeHtml = @"
<h3>Yay! You're Going To Cytera World!</h3>

<p>Whether you're a seasoned professional or a first time visitor the Countdown To The Mouse App is here to make sure you get all the information and reminders you need to make your vacation a success!</p>
<p>We will be sending you reminders and helpful tips on all these topics and more:</p>
<ul>
<li>Cytera Dining reservations</li>
<li>Magic Bands</li>
<li>FastPass+</li>
</ul>
";
                return welcomeHtml;
            }

        }

        private string GetBeachCountdownWelcome()
        {
            var welcomeHtml = @"
<h2>Yay! You're Going To The Beach!</h2> 
";

            return welcomeHtml;


        }

        /// <summary>
        /// The work is posted to the main thread. OnBackButtonPressed runs first, and then the page
        /// is popped and the pop is awaited.
        /// </summary>
        void myBackButton_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                OnBackButtonPressed();
                await Navigation.PopAsync();
            });
        }
    }
}
