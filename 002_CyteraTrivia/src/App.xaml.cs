/*
 * Sets up the app when it is constructed. It registers the component license, loads the XAML
 * resources, starts version tracking, starts App Center analytics and crash reporting, and logs
 * one notifications event. It then initializes settings on first use and shows the main page
 * inside a navigation stack. When the device font scale is above 1, three auto-size font resources
 * are remapped one step smaller.
 */
using CyteraTrivia.Models;
using CyteraTrivia.Services;
using Xamarin.Forms;

namespace CyteraTrivia
{
    public partial class App : Application
    {
        public App()
        {
            Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");


            // Loads the XAML resource dictionary, so the font entries swapped below must be
            // declared there.
            InitializeComponent();

            Xamarin.Essentials.VersionTracking.Track();

            // One string carries both platform keys separated by semicolons, and only the
            // Analytics and Crashes services are enabled.
            Microsoft.AppCenter.AppCenter.Start($"android={AppSettings.AppCenterSecretAndroid};" + $"ios={AppSettings.AppCenterSecretIos}",
                  typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Microsoft.AppCenter.Crashes.Crashes));

            var properties = new System.Collections.Generic.Dictionary<string, string>{ { "Notification Tapped", "DFGHDFGH" } };
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Notifications",properties);

            //services
            AppSettingsService.InitializeSettingIfFirstUse();

            

            // Wrapping the page in NavigationPage gives pages a navigation stack for PushAsync and
            // PopAsync.
            MainPage = new NavigationPage(new MainPage());

            // For example, with a scale of 1.2 the large-to-medium resource takes MediumFont; at 1
            // or below the XAML sizes stay.
            if (AppSettings.DeviceFontScale > 1)
            {
                Xamarin.Forms.Application.Current.Resources["AutoSizeFontLrgToMed"] = Xamarin.Forms.Application.Current.Resources["MediumFont"];
                Xamarin.Forms.Application.Current.Resources["AutoSizeFontMedToSml"] = Xamarin.Forms.Application.Current.Resources["SmallFont"];
                Xamarin.Forms.Application.Current.Resources["AutoSizeFontSmlToMcro"] = Xamarin.Forms.Application.Current.Resources["MicroFont"];

            }
        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
