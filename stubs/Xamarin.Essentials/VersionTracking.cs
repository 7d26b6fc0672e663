// Stand-in of Xamarin.Essentials VersionTracking: the installed app's version is its Android manifest's
// versionCode/versionName (AndroidManifest.xml beside the program), else the AlraFen assembly's version;
// the builds launched so far are kept in versions.txt in the device folder. Not the real library.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using StandIn;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        static string trackedFolder;
        static string[] history;
        static bool firstEver, firstForVersion;

        static VersionTracking()
        {
            var manifest = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
            if (File.Exists(manifest))
            {
                XNamespace android = "http://schemas.android.com/apk/res/android";
                var root = XDocument.Load(manifest).Root;
                CurrentBuild = (string)root.Attribute(android + "versionCode");
                CurrentVersion = (string)root.Attribute(android + "versionName");
            }
            else
            {
                var app = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "AlraFen") ?? Assembly.GetEntryAssembly();
                var version = app.GetName().Version;
                CurrentBuild = version.Build.ToString();
                CurrentVersion = version.ToString();
            }
        }

        public static string CurrentBuild { get; }
        public static string CurrentVersion { get; }

        /// <summary>Records this launch's build (once per device folder) and whether it is the first.</summary>
        public static void Track()
        {
            if (trackedFolder == Phone.Folder) return;
            trackedFolder = Phone.Folder;
            var file = Path.Combine(trackedFolder, "versions.txt");
            history = File.Exists(file) ? File.ReadAllLines(file) : new string[0];
            var current = CurrentBuild + " " + CurrentVersion;
            firstEver = history.Length == 0;
            firstForVersion = !history.Contains(current);
            if (firstForVersion)
            {
                File.AppendAllText(file, current + Environment.NewLine);
                history = history.Concat(new[] { current }).ToArray();
            }
        }

        public static bool IsFirstLaunchEver { get { Track(); return firstEver; } }
        public static bool IsFirstLaunchForCurrentVersion { get { Track(); return firstForVersion; } }
        public static string FirstInstalledBuild { get { Track(); return history[0].Split(' ')[0]; } }
    }
}
