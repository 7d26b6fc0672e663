// Stand-in of Xamarin.Forms.Platform.Android: Forms.Init and the activity that loads a Forms app on the
// stand-in device. Not the real platform.
using System;
using Android.Content;
using Android.OS;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>Sets Device.PlatformServices to the stand-in device's services.</summary>
        public static void Init(Context activity, Bundle bundle) => throw new NotImplementedException();
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        public FormsAppCompatActivity() { }

        /// <summary>Runs the app on the device: it becomes Application.Current and its MainPage is shown.</summary>
        protected void LoadApplication(Application application) => throw new NotImplementedException();
    }
}
