using Android.App;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms;

namespace AlraFen.Droid
{
    /// <summary>
    /// The Forms app's activity. A notification tap starts it in a new, cleared task, naming the
    /// notification in the "renderNotificationName" extra: the new app opens on it. It stays upright, save
    /// while the full-screen slideshow is shown, and handles a turn itself instead of being created again.
    /// </summary>
    [Activity(Label = "AlraFen", Theme = "@style/MainTheme", MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Forms.Init(this, savedInstanceState);
            LoadApplication(new App(Intent.GetStringExtra("renderNotificationName")));
            MessagingCenter.Subscribe<FullScreenSlideshowPage>(this, "allowLandScapePortrait", sender => RequestedOrientation = ScreenOrientation.Unspecified);
            MessagingCenter.Subscribe<FullScreenSlideshowPage>(this, "preventLandScape", sender => RequestedOrientation = ScreenOrientation.Portrait);
        }

        public void SetStatusBarColor(Android.Graphics.Color color)
        {
            Window.SetStatusBarColor(color);
        }
    }
}
