using Android.App;
using Android.OS;
using Xamarin.Forms;

namespace AlraFen.Droid
{
    /// <summary>
    /// The Forms app's activity. A notification tap starts it in a new, cleared task, naming the
    /// notification in the "renderNotificationName" extra: the new app opens on it.
    /// </summary>
    [Activity(Label = "AlraFen", Theme = "@style/MainTheme", MainLauncher = false)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Forms.Init(this, savedInstanceState);
            LoadApplication(new App(Intent.GetStringExtra("renderNotificationName")));
        }

        public void SetStatusBarColor(Android.Graphics.Color color)
        {
            Window.SetStatusBarColor(color);
        }
    }
}
