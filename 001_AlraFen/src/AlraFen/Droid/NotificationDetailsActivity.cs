/*
 * Activity that stores itself in the static Instance when created and then starts Xamarin.Forms
 * with itself as the context; OnDestroy only calls the base and does not clear Instance.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace AlraFen.Droid
{
    [Activity(Label = nameof(NotificationDetailsActivity))]
    public class NotificationDetailsActivity : FormsAppCompatActivity
    {
        internal static NotificationDetailsActivity Instance { get; private set; }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void OnCreate(Bundle bundle)
        {
            Instance = this;

            base.OnCreate(bundle);

            Xamarin.Forms.Forms.Init(this, bundle);
        }
    }
}
