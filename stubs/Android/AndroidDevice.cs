// Stand-in device: the Android system's side of the phone (launcher, back key, notification shade,
// alarms, home-screen widgets, boot), as the device program and the tests drive it. Not a real API.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;

namespace StandIn
{
    public static partial class AndroidDevice
    {
        /// <summary>The activity on top of the back stack, or null.</summary>
        public static Activity TopActivity => throw new NotImplementedException();

        /// <summary>Starts the app: the [Activity(MainLauncher = true)] class found in these assemblies, with a launcher intent, through its lifecycle.</summary>
        public static void Launch(params Assembly[] appAssemblies) => throw new NotImplementedException();

        /// <summary>The back key, sent to the top activity; false when no activity is left.</summary>
        public static bool Back() => throw new NotImplementedException();

        /// <summary>The posted notifications, one line each, numbered from 1.</summary>
        public static IList<string> Notifications() => throw new NotImplementedException();

        /// <summary>Taps notification n (sends its content PendingIntent).</summary>
        public static void OpenNotification(int n) => throw new NotImplementedException();

        /// <summary>Taps the action button with this title on notification n.</summary>
        public static void NotificationAction(int n, string title) => throw new NotImplementedException();

        /// <summary>The alarms set, one line each.</summary>
        public static IList<string> Alarms() => throw new NotImplementedException();

        /// <summary>Delivers every set alarm's broadcast as if its time had come (repeating ones stay set).</summary>
        public static void FireAlarms() => throw new NotImplementedException();

        /// <summary>Each widget's RemoteViews, as lines.</summary>
        public static IList<string> Widgets() => throw new NotImplementedException();

        /// <summary>Adds a home-screen widget of the app's provider: "vertical" or "horizontal".</summary>
        public static void AddWidget(string kind) => throw new NotImplementedException();

        /// <summary>Sends BOOT_COMPLETED.</summary>
        public static void Boot() => throw new NotImplementedException();
    }
}
