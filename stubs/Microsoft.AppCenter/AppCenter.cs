// Stand-in of Microsoft.AppCenter (AppCenter, Analytics, Crashes, Push): analytics events and crash
// reports go to the stand-in phone's device log; a push arrives only when the device delivers one.
// Not the real library.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using StandIn;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static bool Configured { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            if (!Configured) Phone.Log("appcenter: started " + string.Join(", ", services.Select(s => s.Name)));
            Configured = true;
        }

        /// <summary>This install's id, made on first use and kept in the device folder.</summary>
        public static Task<Guid?> GetInstallIdAsync()
        {
            var file = Path.Combine(Phone.Folder, "appcenter-install-id");
            if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString());
            return Task.FromResult<Guid?>(Guid.Parse(File.ReadAllText(file)));
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
            => Phone.Log("analytics: " + name + (properties == null ? "" : " " + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value))));
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
            => Phone.Log("error: " + exception + (properties == null ? "" : " " + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value))));
    }
}

namespace Microsoft.AppCenter.Push
{
    public class PushNotificationReceivedEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public IDictionary<string, string> CustomData { get; set; }
    }

    public static class Push
    {
        public static event EventHandler<PushNotificationReceivedEventArgs> PushNotificationReceived;

        static string DisabledMarker => Path.Combine(Phone.Folder, "push-disabled");

        public static Task SetEnabledAsync(bool enabled)
        {
            if (enabled) File.Delete(DisabledMarker); else File.WriteAllText(DisabledMarker, "");
            return Task.CompletedTask;
        }

        public static Task<bool> IsEnabledAsync() => Task.FromResult(!File.Exists(DisabledMarker));

        /// <summary>
        /// The stand-in device's hook (its `push` command): a push message arrives. While push is
        /// enabled it raises PushNotificationReceived; the arrival is written to the device log.
        /// </summary>
        public static void Deliver(string title, string message, IDictionary<string, string> data = null)
        {
            var enabled = !File.Exists(DisabledMarker);
            Phone.Log($"push: {title} | {message}" + (enabled ? "" : " (push disabled)"));
            if (enabled) PushNotificationReceived?.Invoke(null, new PushNotificationReceivedEventArgs { Title = title, Message = message, CustomData = data });
        }
    }
}
