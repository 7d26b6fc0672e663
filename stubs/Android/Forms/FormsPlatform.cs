// Stand-in of Xamarin.Forms.Platform.Android: Forms.Init and the activity that loads a Forms app on the
// stand-in device. Not the real platform.
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using StandIn;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>The activity that called Init last.</summary>
        public static Context Context { get; private set; }

        static bool initialized;

        /// <summary>Sets Device.PlatformServices to the stand-in device's services.</summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new PlatformServices();
            Device.Info = new ScreenInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            if (initialized)
                return;
            initialized = true;
            // the app's assemblies, so that their [assembly: Dependency] and [assembly: ExportRenderer] are found
            foreach (var name in activity.GetType().Assembly.GetReferencedAssemblies())
                try { System.Reflection.Assembly.Load(name); } catch (Exception) { }
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IDeserializer, PropertiesFile>();
            FormsDevice.Listen();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        internal Application application;
        bool started, paused;

        public FormsAppCompatActivity() { }

        /// <summary>Runs the app on the device: it becomes Application.Current and its MainPage is shown.</summary>
        protected void LoadApplication(Application application)
        {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            Application.SetCurrentApplication(application);
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (application == null)
                return;
            if (!started)
                application.SendStart();
            else if (paused)
                application.SendResume();
            started = true;
            paused = false;
        }

        protected override void OnPause()
        {
            base.OnPause();
            if (application == null || !started)
                return;
            paused = true;
            application.SendSleep();
        }

        public override void OnBackPressed()
        {
            if (application != null && FormsDevice.Back(application))
                return;
            base.OnBackPressed();
        }
    }
}
