/*
 * Starts the Xamarin.Forms application. It registers the Syncfusion license, copies the saved
 * theme color and font-size choices into application resources, runs the settings setup and
 * migration steps, and picks the first page. When the app is launched from a tapped notification,
 * the notification's name chooses the root page. While the app runs, a "Push" message on
 * MessagingCenter routes a name to a page pushed onto the navigation stack. OnStart attaches the
 * App Center push handler once per process and starts analytics and crash reporting; each received
 * push becomes a notification model that is either saved to preferences or shown as a modal page.
 */
using System;
using System.Collections.Generic;
using AlraFen.Interfaces;
using Xamarin.Forms;
using Xamarin.Essentials;
using AlraFen.Models;
using AlraFen.Services;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;
using AlraFen.Enums;
using Syncfusion.Licensing;
using Microsoft.AppCenter.Push;
using AlraFen.TabbedPagePackingList;

namespace AlraFen
{
    public partial class App : Application
    {
        /// <summary>
        /// Static, so the flag outlives any single App instance and still holds if App is
        /// constructed again in the same process.
        /// </summary>
        private static bool pushHandlerAttached;

        public App(string renderNotificationName = null)
        {
            // Registration happens before InitializeComponent, so it precedes any XAML loading.
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            InitializeComponent();

            VersionTracking.Track();

            Application.Current.Resources["SelectedAppThemeColor"] = AppSettings.AppliedThemeCardHexNumber;
            // Replace puts an alpha byte in front of the color, so a saved #1E88E5 becomes
            // #CC1E88E5; CC is 204 of 255, about 80 percent opacity, and the next two lines do the
            // same with 99 (60 percent) and 33 (20 percent). This assumes the saved value holds a
            // single leading #.
            Application.Current.Resources["SelectedAppThemeColorOp80"] = AppSettings.AppliedThemeCardHexNumber.Replace("#", "#CC");
            Application.Current.Resources["SelectedAppThemeColorOp60"] = AppSettings.AppliedThemeCardHexNumber.Replace("#", "#99");
            Application.Current.Resources["SelectedAppThemeColorOp20"] = AppSettings.AppliedThemeCardHexNumber.Replace("#", "#33");

            Application.Current.Resources["SyncPrimaryColor"] = AppSettings.AppliedThemeCardHexNumber;

            // With an enlarged system font or a small screen, each auto-size resource is pointed
            // one size step down, so views using these keys shrink their text; otherwise the keys
            // keep the values the XAML gave them.
            if (AppSettings.DeviceFontScale > 1 || AppSettings.IsSmallScreen)
            {
                Application.Current.Resources["AutoSizeFontLrgToMed"] = Application.Current.Resources["MediumFont"];
                Application.Current.Resources["AutoSizeFontMedToSml"] = Application.Current.Resources["SmallFont"];
                Application.Current.Resources["AutoSizeFontSmlToMcro"] = Application.Current.Resources["MicroFont"];
                Application.Current.Resources["AutoSizeFontSmlToMcroDatePicker"] = Application.Current.Resources["MicroFontDatePicker"];
                Application.Current.Resources["AutoSizeFontSmlToMcroButton"] = Application.Current.Resources["MicroFontButton"];
            }

            // These three steps run in order on every launch: first-use defaults, then update
            // resets, then conversion of older saved data.
            AppSettingsService.InitializeSettingIfFirstUse();
            AppSettingsService.ResetVariablesDueToUpdate();
            AppSettingsService.ConvertOldStuffToNewStuff();
            // Two update IDs open the photo grid, any name containing a space opens the blog feed,
            // the printable-lists name opens the packing list tabs, and every other name opens
            // notification details. The cast relies on MainPage being a NavigationPage, which each
            // branch at the end of this constructor sets.
            MessagingCenter.Subscribe<object, string>(this, "Push", async (sender, notificationNameId) =>
            {                
                if (notificationNameId == "Update11112019" || notificationNameId == "Update01132021")
                {
                    await (MainPage as NavigationPage).PushAsync(new PhotoGridPage(notificationNameId), true);
                }
                else if (notificationNameId.Contains(" "))
                {
                    await (MainPage as NavigationPage).PushAsync(new BlogRssFeedPage(notificationNameId), true);
                }
                else if (notificationNameId == "NewFeaturePrintableLists")
                {
                    await (MainPage as NavigationPage).PushAsync(new PackingListTabbedPage(notificationNameId), true);
                }
                else
                {
                    await (MainPage as NavigationPage).PushAsync(new NotificationDetailsPage(null, notificationNameId, comingFromNotification: true), true);
                }
            });

            // ParseExact throws on a format mismatch; any exception is reported to Crashes and the
            // FullApp flag stays as it was.
            try
            {
                // IF DOWNLOADED BEFORE AdOnlyVersion was created, then user has the FullApp so add them to that list!
                if (!AppSettings.FullApp && AppSettings.AppDownloadDate < DateTime.ParseExact("08/27/2019", "MM/dd/yyyy", null))
                {
                    // Users whose download date is before the cutoff are marked as having the full
                    // app.
                    AppSettings.FullApp = true;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }

            // Saves the following line of code being necessary in all child views.
            BindingContext = new AppSettingsModel();

            if (Device.RuntimePlatform == Device.Android)
            {
                // Android only: asks the global helper instance to set up the notification and
                // days-left alarms.
                DependencyService.Get<INotificationHelper>(DependencyFetchTarget.GlobalInstance).SetNotificationAndDaysLeftAlarmsDependency();
            }
            
            // A null or blank name means a normal launch to MainPageNew; any other value means the
            // app was opened from a notification.
            if (string.IsNullOrWhiteSpace(renderNotificationName))
            {
                MainPage = new NavigationPage(new MainPageNew());
            }
            else
            {
                // App Center is started here as well as in OnStart, so the tap event below can be
                // tracked during construction, before OnStart runs.
                AppCenter.Start("android=" + AppSettings.AppCenterSecretAndroid + ";" + "ios=" + AppSettings.AppCenterSecretIos,
                     typeof(Analytics), typeof(Crashes));
                Analytics.TrackEvent("Notifications", new Dictionary<string, string> { { "Notification Tapped", renderNotificationName } });

                // This launch path accepts a third update ID that the MessagingCenter route above
                // does not, and it sends the trivia name to the main page rather than to
                // notification details.
                if (renderNotificationName == "Update11112019" || renderNotificationName == "Update01132021" || renderNotificationName == "Update04062021")
                {
                    MainPage = new NavigationPage(new PhotoGridPage(renderNotificationName));
                }
                else if (renderNotificationName.Contains(" "))
                {
                    MainPage = new NavigationPage(new BlogRssFeedPage(renderNotificationName));
                }
                else if (renderNotificationName == "NewFeaturePrintableLists")
                {
                    MainPage = new NavigationPage(new PackingListTabbedPage(renderNotificationName));
                }
                else if (renderNotificationName == "UpdateTriviaAnyone")
                {
                    MainPage = new NavigationPage(new MainPageNew());
                }
                else
                {
                    MainPage = new NavigationPage(new NotificationDetailsPage(null, renderNotificationName, comingFromNotification: true));
                }
            }
        }

        protected override void OnStart()
        {
            // The push handler is attached only once per process, which keeps it from being
            // registered a second time.
            if (!pushHandlerAttached)
            {
                pushHandlerAttached = true;
                Microsoft.AppCenter.Push.Push.PushNotificationReceived += (sender, e) =>
                {
                    // Title and message fall back to fixed text when blank; the HTML starts as
                    // fixed text that custom data may replace.
                    NotificationDetailsModel nD = new NotificationDetailsModel
                    {
                        Name = string.IsNullOrWhiteSpace(e.Title) ? "This Just In!" : e.Title,
                        MessageDescription = string.IsNullOrWhiteSpace(e.Message) ? "<h1>AASDASDASDASD DSFGDFG</h1>" : e.Message,
                        NotificationDetailsHtml = "<h3>TEMP HTML</h3>",
                        NotificationDetailsLastUpdated = "12/5/18",
                        NotificationType = NotificationTypeEnum.PushNews
                    };

                    if (e.CustomData != null)
                    {
                        // Only the TITLE and HTML keys are used. TITLE overrides the title even
                        // when e.Title was set, and other keys are ignored.
                        foreach (var key in e.CustomData.Keys)
                        {
                            switch (key)
                            {
                                case "TITLE":
                                    nD.Name = e.CustomData[key];
                                    break;
                                case "HTML":
                                    nD.NotificationDetailsHtml = e.CustomData[key];
                                    break;
                            }
                        }
                    }

                    // With no message text, the model is serialized to JSON under
                    // IncomingNotification in preferences instead of being shown. Otherwise the
                    // details page is pushed modally through BeginInvokeOnMainThread, so the
                    // navigation runs on the UI thread.
                    if (e.Message == null)
                    {
                        string notificationString = JsonConvert.SerializeObject(nD);
                        Preferences.Set("IncomingNotification", notificationString);                        
                    }
                    else
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(new NotificationDetailsPage(nD, comingFromNotification: false)), true);
                        });
                    }
                };
            }
            // Runs on every OnStart call, after the handler check, starting App Center with
            // analytics and crash reporting only.
            AppCenter.Start("android=" + AppSettings.AppCenterSecretAndroid + ";" + "ios=" + AppSettings.AppCenterSecretIos,
                   typeof(Analytics), typeof(Crashes));
        }

        protected override void OnSleep()
        {
            // Persists the Application.Properties dictionary when the app goes to the background.
            Current.SavePropertiesAsync();
        }

        protected override void OnResume()
        {
        }

        void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            // The tap's parameter is turned into a string and opened with the system launcher. A
            // value that is not an absolute URI makes the Uri constructor throw, and a null
            // parameter fails at ToString.
            Launcher.OpenAsync(new Uri(((TappedEventArgs)e).Parameter.ToString()));
        }
    }
}
