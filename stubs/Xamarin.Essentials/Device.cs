// Stand-in of Xamarin.Essentials DeviceInfo, DeviceDisplay, Connectivity, FileSystem and Permissions:
// the stand-in phone's own values (an Android phone, 1080x1920 at density 2.625 upright, on Wi-Fi); the app's
// files and granted permissions live in the device folder. Not the real library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using StandIn;

namespace Xamarin.Essentials
{
    public sealed class DevicePlatform
    {
        readonly string name;
        DevicePlatform(string name) => this.name = name;
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public override string ToString() => name;
    }

    public sealed class DeviceIdiom
    {
        readonly string name;
        DeviceIdiom(string name) => this.name = name;
        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");
        public static DeviceIdiom Tablet { get; } = new DeviceIdiom("Tablet");
        public override string ToString() => name;
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
        public static string Manufacturer => "StandIn";
        public static string Model => "Text Phone";
        public static string Name => "AlraFen stand-in phone";
    }

    public enum DisplayOrientation { Portrait, Landscape }

    public struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation)
        {
            Width = width; Height = height; Density = density; Orientation = orientation;
        }
        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
        public DisplayOrientation Orientation { get; }
    }

    /// <summary>
    /// Carries no DisplayInfo, unlike the library's arguments, so handlers have to read
    /// MainDisplayInfo themselves.
    /// </summary>
    public class DisplayInfoChangedEventArgs : EventArgs
    {
    }

    public static class DeviceDisplay
    {
        static DeviceDisplay() => Phone.ScreenTurned += () => MainDisplayInfoChanged?.Invoke(null, new DisplayInfoChangedEventArgs());

        /// <summary>Raised on the main thread when the screen turns.</summary>
        public static event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged;
        public static DisplayInfo MainDisplayInfo => Phone.ScreenSideways
            ? new DisplayInfo(1920, 1080, 2.625, DisplayOrientation.Landscape)
            : new DisplayInfo(1080, 1920, 2.625, DisplayOrientation.Portrait);
        /// <summary>
        /// Only stored; setting it has no effect, whereas the library keeps the display awake while
        /// it is true.
        /// </summary>
        public static bool KeepScreenOn { get; set; }
    }

    public enum NetworkAccess { None, Internet }

    public enum ConnectionProfile { WiFi }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
        public static IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.WiFi };
    }

    public static class FileSystem
    {
        public static string AppDataDirectory => Directory.CreateDirectory(Path.Combine(Phone.Folder, "files")).FullName;
    }

    public enum PermissionStatus { Unknown, Denied, Granted }

    /// <summary>A permission is granted when the app first asks for it; grants are kept in permissions.txt.</summary>
    public static class Permissions
    {
        public abstract class BasePermission { }
        public class StorageWrite : BasePermission { }
        public class Photos : BasePermission { }

        static string FilePath => Path.Combine(Phone.Folder, "permissions.txt");

        public static Task<PermissionStatus> CheckStatusAsync<T>() where T : BasePermission
            => Task.FromResult(File.Exists(FilePath) && Array.IndexOf(File.ReadAllLines(FilePath), typeof(T).Name) >= 0
                ? PermissionStatus.Granted : PermissionStatus.Unknown);

        public static async Task<PermissionStatus> RequestAsync<T>() where T : BasePermission
        {
            if (await CheckStatusAsync<T>() != PermissionStatus.Granted)
            {
                File.AppendAllText(FilePath, typeof(T).Name + Environment.NewLine);
                Phone.Show("permission granted: " + typeof(T).Name);
            }
            return PermissionStatus.Granted;
        }
    }
}
