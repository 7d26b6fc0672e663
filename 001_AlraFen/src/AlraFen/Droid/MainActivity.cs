using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms;

namespace AlraFen.Droid
{
    /// <summary>
    /// The Forms app's activity. A notification tap names the notification in the
    /// "renderNotificationName" extra: a new app opens on it; a running one (SingleTop, so the tap
    /// reaches OnNewIntent) gets it through the "Push" message that App subscribes to.
    /// </summary>
    [Activity(Label = "AlraFen", Theme = "@style/MainTheme", MainLauncher = false, LaunchMode = LaunchMode.SingleTop)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Forms.Init(this, savedInstanceState);
            LoadApplication(new App(Intent.GetStringExtra("renderNotificationName")));
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            var renderNotificationName = intent.GetStringExtra("renderNotificationName");
            if (!string.IsNullOrWhiteSpace(renderNotificationName))
            {
                MessagingCenter.Send<object, string>(this, "Push", renderNotificationName);
            }
        }

        public void SetStatusBarColor(Android.Graphics.Color color)
        {
            Window.SetStatusBarColor(color);
        }
    }
}
