// Stand-in of Android.Content and Android.Content.PM (Mono.Android): broadcast receivers and their
// manifest attribute, component names, shared preferences (read from the device folder), the package
// manager. Not the real platform.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using StandIn;

namespace Android.Content
{
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    /// <summary>Registers the class as a receiver (in the manifest): broadcasts reach it by component or by its [IntentFilter].</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public string Label { get; set; }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(Context context, string className) { ClassName = className; }
        public string ClassName { get; }
    }

    public class ContentResolver : Java.Lang.Object { }

    public enum FileCreationMode { Private = 0 }

    public interface ISharedPreferences
    {
        bool GetBoolean(string key, bool defValue);
        string GetString(string key, string defValue);
    }

    /// <summary>Preferences in Android's own file format: shared_prefs/NAME.xml in the device folder.</summary>
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        readonly XElement map;

        internal SharedPreferences(string name)
        {
            var file = Path.Combine(Phone.Folder, "shared_prefs", name + ".xml");
            map = File.Exists(file) ? XElement.Load(file) : new XElement("map");
        }

        XElement Find(string type, string key) => map.Elements(type).FirstOrDefault(e => (string)e.Attribute("name") == key);

        public bool GetBoolean(string key, bool defValue) => Find("boolean", key) is XElement e ? (bool)e.Attribute("value") : defValue;

        public string GetString(string key, string defValue) => Find("string", key)?.Value ?? defValue;
    }
}

namespace Android.Content.PM
{
    using Android.App;

    public enum Permission { Denied = -1, Granted = 0 }

    public enum LaunchMode { Multiple = 0, SingleTop = 1 }

    public enum ScreenOrientation { Unspecified = -1, Portrait = 1 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>The launcher intent for the app: its [Activity(MainLauncher = true)] class.</summary>
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            var launcher = AndroidDevice.AppTypes.FirstOrDefault(t => t.GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().Any(a => a.MainLauncher));
            if (launcher == null || packageName != Application.Context.PackageName)
                return null;
            return new Intent(Intent.ActionMain) { ComponentType = launcher }.AddCategory(Intent.CategoryLauncher).AddFlags(ActivityFlags.NewTask);
        }
    }
}
