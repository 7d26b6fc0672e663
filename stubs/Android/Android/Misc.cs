// Stand-in of the smaller parts of Mono.Android that the app calls (Android.Manifest, Android.OS Build and
// Environment, Android.Provider.Settings, Android.Net.Uri, Android.Runtime.ResourceIdManager) and of the
// namespaces it only imports (Android.OS.Storage, Android.Media, Android.Icu.Util). Not the real platform.
using System.IO;
using StandIn;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes { Q = 29 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The stand-in phone runs Android 10.</summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }

    /// <summary>The phone's shared storage: the "sdcard" folder in the device folder.</summary>
    public static class Environment
    {
        public static bool IsExternalStorageEmulated => true;

        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                var dir = Path.Combine(Phone.Folder, "sdcard");
                Directory.CreateDirectory(dir);
                return new Java.IO.File(dir);
            }
        }
    }
}

namespace Android.OS.Storage
{
    public class StorageManager : Java.Lang.Object { }
}

namespace Android.Media
{
    public class MediaScannerConnection : Java.Lang.Object { }
}

namespace Android.Icu.Util
{
    public class ULocale : Java.Lang.Object { }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => text;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            /// <summary>The stand-in phone's secure settings: it has none set, so every name gives null.</summary>
            public static string GetString(Android.Content.ContentResolver resolver, string name) => null;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>Renumbers library resource ids; the app's resource ids are its own constants, so there is nothing to renumber.</summary>
        public static void UpdateIdValues() { }
    }
}
