// Stand-in of the Android API (Mono.Android): the base types that the activity and Forms stand-ins share
// (Java.Lang.Object, Bundle, Context, Intent, Activity, AppCompatActivity). Not the real platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.OS;
using StandIn;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        /// <summary>
        /// Always IntPtr.Zero in this stub, unlike Mono.Android, where it is the JNI handle of the
        /// Java peer object.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;
        /// <summary>
        /// Does nothing here, whereas Mono.Android's Dispose releases the Java peer reference.
        /// </summary>
        public virtual void Dispose() { }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values;
        public Bundle() { Values = new Dictionary<string, object>(); }
        internal Bundle(Bundle other) { Values = new Dictionary<string, object>(other.Values); }
    }
}

namespace Android.Content
{
    using Android.App;
    using Android.Content.PM;

    public class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";
        public const string AlarmService = "alarm";

        public Context ApplicationContext => Application.Context;
        /// <summary>
        /// Read from the package attribute of AndroidManifest.xml beside the app, so it is null
        /// when that file is missing; on Android a context always has its package name.
        /// </summary>
        public string PackageName => AndroidDevice.Manifest?.Root?.Attribute("package")?.Value;
        public PackageManager PackageManager { get; } = new PackageManager();
        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case NotificationService: return NotificationManager.Instance;
                case AlarmService: return AlarmManager.Instance;
                // Only these three names give a service in this stub; other names, which Android
                // answers with real services, give null.
                case "layout_inflater": return new Android.Views.LayoutInflater(this);
                default: return null;
            }
        }

        /// <summary>Starts an activity on the device's main thread, as Android does after the call returns.</summary>
        public void StartActivity(Intent intent) => AndroidDevice.StartActivity(intent);

        /// <summary>Delivers the broadcast on the device's main thread to the receivers it names or whose filter takes its action.</summary>
        public void SendBroadcast(Intent intent) => AndroidDevice.SendBroadcast(intent);

        /// <summary>
        /// The mode is ignored, and each call reads the file again into a new object.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(name);

        public Java.IO.File GetExternalFilesDir(string type)
        {
            var dir = new Java.IO.File(Path.Combine(Android.OS.Environment.ExternalStorageDirectory.Path, "Android", "data", PackageName ?? "app", "files", type));
            Directory.CreateDirectory(dir.Path);
            return dir;
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTask = 0x8000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        Bundle extras;
        internal readonly List<string> Categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(Context context, Type type) { ComponentType = type; }
        public Type ComponentType { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public ActivityFlags Flags { get; set; }

        /// <summary>A copy of the extras, or null when there are none.</summary>
        public Bundle Extras => extras == null ? null : new Bundle(extras);

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent AddCategory(string category) { Categories.Add(category); return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, int[] value) => Put(name, value);
        public Intent PutExtra(string name, Bundle value) => Put(name, value);

        public Intent PutExtras(Bundle bundle)
        {
            foreach (var pair in bundle.Values) Put(pair.Key, pair.Value);
            return this;
        }

        Intent Put(string name, object value)
        {
            (extras = extras ?? new Bundle()).Values[name] = value;
            return this;
        }

        internal object Get(string name) => extras != null && extras.Values.TryGetValue(name, out var v) ? v : null;

        public int GetIntExtra(string name, int defaultValue) => Get(name) is int i ? i : defaultValue;
        public string GetStringExtra(string name) => Get(name) as string;

        internal Intent Copy()
        {
            var copy = (Intent)MemberwiseClone();
            copy.extras = extras == null ? null : new Bundle(extras);
            return copy;
        }

        /// <summary>Android's Intent.filterEquals: action, data, component and categories (extras don't count).</summary>
        internal bool FilterEquals(Intent other) =>
            Action == other.Action && Data?.ToString() == other.Data?.ToString() && ComponentType == other.ComponentType
            && Categories.OrderBy(c => c).SequenceEqual(other.Categories.OrderBy(c => c));

        internal bool IsLauncher => Action == ActionMain && Categories.Contains(CategoryLauncher);

        public override string ToString() => ComponentType?.Name ?? Action ?? Data?.ToString();
    }
}

namespace Android.App
{
    using System.Reflection;
    using Android.Content;
    using Android.Content.PM;
    using Android.Views;

    public class Activity : Context
    {
        public Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }
        public Window Window { get; } = new Window();
        ScreenOrientation? requestedOrientation;

        /// <summary>The orientation the activity asks for: its [Activity] ScreenOrientation until it sets another. The screen follows the phone unless it is Portrait.</summary>
        public ScreenOrientation RequestedOrientation
        {
            get => requestedOrientation ?? GetType().GetCustomAttribute<ActivityAttribute>()?.ScreenOrientation ?? ScreenOrientation.Unspecified;
            set
            {
                requestedOrientation = value;
                AndroidDevice.ScreenMayTurn();
            }
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        public virtual void OnBackPressed() => Finish();

        /// <summary>Takes the activity off the back stack (OnPause, OnDestroy); the one below it resumes.</summary>
        public virtual void Finish()
        {
            IsFinishing = true;
            AndroidDevice.Finished(this);
        }

        /// <summary>
        /// The saved state is always null here, so an activity in this stub never gets restored
        /// state as a recreated Android activity can.
        /// </summary>
        internal void Create() => OnCreate(null);
        internal void Resume() => OnResume();
        internal void Pause() => OnPause();
        internal void Destroy() => OnDestroy();
        internal void NewIntent(Intent intent) => OnNewIntent(intent);
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity { }
}
