/*
 * Sets up the application at launch: it registers the Syncfusion license, starts AppCenter
 * analytics, crash reporting and push, and makes the shell page the main page. It then compares
 * the stored database version with the current constant, which may raise the static cleanOutDB
 * flag, and afterwards asks the shared DataStore to clear out and rebuild the database. It also
 * defines a control template that puts a small disclaimer footer with a tappable link under any
 * page content. A push handler turns each received notification into an analytics event.
 */
using System;

using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlraFen.DomainObjects;

using Syncfusion.SfNavigationDrawer.XForms;

// For Firebase Cloud Messaging (Push Notifications)
using Microsoft.AppCenter.Push;

namespace AlraFen
{
    public partial class App : Application
    {
        #region Constructor

        /// <summary>
        /// Static flag shared across the app: it is 0 by default and is set to 1 only by
        /// GetCurrentDatabaseVersion, when the stored schema version is missing or older.
        /// </summary>
        public static int cleanOutDB = 0;

        public App()
        {
            InitializeComponent();

            // Setup Mobile Services For Xamarin
            SetupSyncFusion();
            // The push handler is attached inside this call before AppCenter.Start, so a
            // notification delivered during startup already has a subscriber.
            SetupAppCenterForMobileServices();

            // Finally, pass control on to the Shell Page
            MainPage = new MainShellPage();

            // Instantiate the SQLite DB
            GetCurrentDatabaseVersion();
            // Runs after GetCurrentDatabaseVersion, so cleanOutDB already holds this launch's
            // result when the rebuild is requested.
            DataStore.Instance.ClearOutAndRebuildDatabase();
        }

        private void GetCurrentDatabaseVersion()
        {
            // A missing preference reads as 0, so a first install counts as outdated.
            int currentDBVersion = Preferences.Get("DB_Version", 0);
            if (currentDBVersion == 0 || currentDBVersion < (int)CyteraConstants.DB_Version)
            {
                cleanOutDB = 1;
                // Stores the new version right away, so a later launch sets the flag again only
                // after DB_Version is raised. For example, stored 2 with a constant of 3 sets the
                // flag and stores 3, and the next launch sees 3 and leaves the flag at 0.
                Preferences.Set("DB_Version", (int)CyteraConstants.DB_Version);
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        #endregion

        #region Setup Functions

        private void SetupSyncFusion()
        {
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
        }

        private void SetupAppCenterForMobileServices()
        {
            // AppCenter Capabilities Include: Push Notifications, Diagnostics, Analytics, etc.
            AppCenter.LogLevel = Microsoft.AppCenter.LogLevel.Verbose;
            AppCenter.SetUserId(CyteraConstants.USER_ID);
            Push.PushNotificationReceived += OnPushNotificationReceived;
            AppCenter.Start($"ios={CyteraConstants.APP_CENTER_KEY_IOS};" +
                    $"android={CyteraConstants.APP_CENTER_KEY_ANDROID};" +
                    "uwp={Your UWP App secret here};",
                        typeof(Analytics), typeof(Crashes), typeof(Push));
        }
        #endregion

        #region Templates

        // Wraps page content with a small footer holding the disclaimer and a link to the official website
        private ControlTemplate CreateDisclaimerFooterTemplate()
        {
            return new ControlTemplate(() =>
            {
                var outerLayout = new StackLayout();
                // The presenter holds the page's own content and expands to take all free height,
                // which pushes the footer to the bottom.
                outerLayout.Children.Add(new ContentPresenter { VerticalOptions = LayoutOptions.FillAndExpand });

                // The tap handler opens its own fixed address and does not read this parameter.
                var officialSiteTap = new TapGestureRecognizer { CommandParameter = "https://disneyworld.cytera.go.com" };
                officialSiteTap.Tapped += TapGestureRecognizer_Tapped;

                var linkSpan = new Span
                {
                    Text = "Official Cytera Website.",
                    TextColor = Color.Blue,
                    TextDecorations = TextDecorations.Underline
                };
                linkSpan.GestureRecognizers.Add(officialSiteTap);

                var disclaimerText = new FormattedString();
                disclaimerText.Spans.Add(new Span { Text = "Countdown To The Mouse App is not affiliated with, endorsed by, or in any other way associated with The Walt Cytera Company. For Official Cytera information, please visit the " });
                disclaimerText.Spans.Add(linkSpan);

                var disclaimerBar = new StackLayout
                {
                    Padding = new Thickness(2),
                    BackgroundColor = Color.LightGray
                };
                disclaimerBar.Children.Add(new Label { FontSize = 8, FormattedText = disclaimerText });
                outerLayout.Children.Add(disclaimerBar);

                return outerLayout;
            });
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Builds a multi-line text from the title and message and sends it as the name of a single
        /// analytics event.
        /// </summary>
        private void OnPushNotificationReceived(object sender, PushNotificationReceivedEventArgs e)
        {
            // Add the notification message and title to the message
            var summary = $"Push notification received:" +
                                $"\n\tNotification title: {e.Title}" +
                                $"\n\tMessage: {e.Message}";

            // If there is custom data associated with the notification,
            // print the entries
            if (e.CustomData != null)
            {
                summary += "\n\tCustom data:\n";
                foreach (var key in e.CustomData.Keys)
                {
                    // Each custom entry goes on its own indented line, so data {a: 1} adds the
                    // line "a : 1".
                    summary += $"\t\t{key} : {e.CustomData[key]}\n";
                }
            }

            // Send the notification message
            Analytics.TrackEvent(summary);
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // On Android the tap does nothing, and the browser is opened only on other platforms.
            if (DeviceInfo.Platform == DevicePlatform.Android)
                return;

            Device.OpenUri(new Uri("https://disneyworld.cytera.go.com"));
        }

        #endregion
    }
}
