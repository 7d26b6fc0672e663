// Stand-in of the Android plug-ins the app calls: Plugin.CurrentActivity (the activity on top),
// Plugin.FirebasePushNotification (ProcessIntent) and Xamarin.CommunityToolkit.UI.Views (only imported).
// Not the real libraries.
using Android.App;
using Android.Content;
using StandIn;

namespace Plugin.CurrentActivity
{
    public class CrossCurrentActivity
    {
        public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

        /// <summary>The activity on top of the device's back stack.</summary>
        public Activity Activity => AndroidDevice.TopActivity;
    }
}

namespace Plugin.FirebasePushNotification
{
    public static class FirebasePushNotificationManager
    {
        /// <summary>Hands an activity's launch intent to the plug-in: a push message's data in its extras is logged as opened.</summary>
        public static void ProcessIntent(Activity activity, Intent intent, bool enableDelayedResponse = true)
        {
            if (intent?.Extras != null)
                Phone.Log("push notification opened: " + string.Join(", ", intent.Extras.Values.Keys));
        }
    }
}

namespace Xamarin.CommunityToolkit.UI.Views
{
    public class Expander : Xamarin.Forms.ContentView { }
}
