/*
 * Launcher splash screen that passes its launching intent to the push-notification plugin, then on
 * every resume starts MainActivity with a copy of any extras from that intent. NoHistory keeps it
 * out of the back stack once it is left, and SimulateStartup repeats the same launch outside the
 * lifecycle.
 */
using Android.App;
using Android.OS;
using Plugin.FirebasePushNotification;
using Xamarin.CommunityToolkit.UI.Views;
using AndroidX.AppCompat.App;
using Android.Content;
using System.Threading.Tasks;

namespace AlraFen.Droid
{
    [Activity(Theme = "@style/MyTheme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : AppCompatActivity
    {
        static readonly string TAG = "X:" + typeof(SplashActivity).Name;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Runs before base.OnCreate, so the plugin sees the intent first.
            FirebasePushNotificationManager.ProcessIntent(this, Intent, true);

            base.OnCreate(savedInstanceState);
        }

        protected override void OnResume()
        {
            base.OnResume();
            Intent intent = new Intent(Android.App.Application.Context, typeof(MainActivity));
            // Extras is null when the launching intent has none; copying is then skipped.
            if (Intent.Extras != null)
            {
                intent.PutExtras(Intent.Extras);
            }

            // StartActivity is called from a started Task rather than directly in OnResume.
            new Task(() =>
            {
                StartActivity(intent);
            }).Start();
        }
        /// <summary>
        /// Empty override ignores the back button on the splash screen.
        /// </summary>
        public override void OnBackPressed() { }
        public void SimulateStartup()
        {
            Intent intent = new Intent(Android.App.Application.Context, typeof(MainActivity));
            if (Intent.Extras != null)
            {
                intent.PutExtras(Intent.Extras);
            }

            new Task(() =>
            {
                StartActivity(intent);
            }).Start();
        }
    }
}
