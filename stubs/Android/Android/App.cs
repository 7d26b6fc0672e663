// Stand-in of Android.App (Mono.Android): the application context, alarms, pending intents, notifications,
// the task stack builder and the manifest attributes, as the app calls them. The device's side of these
// (what is set, posted and delivered) is kept in StandIn.AndroidDevice. Not the real platform.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using StandIn;

namespace Android.App
{
    public class Application : Context
    {
        /// <summary>The app's context on the device.</summary>
        public static Context Context { get; } = new Application();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; } = Android.Content.PM.ScreenOrientation.Unspecified;
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Resource { get; set; }
    }

    public enum AlarmType { Rtc = 1 }

    public class AlarmManager : Java.Lang.Object
    {
        public const long IntervalFifteenMinutes = 900000L;
        public const long IntervalHalfHour = 2 * IntervalFifteenMinutes;
        public const long IntervalHour = 2 * IntervalHalfHour;
        public const long IntervalHalfDay = 12 * IntervalHour;
        public const long IntervalDay = 2 * IntervalHalfDay;

        internal static readonly AlarmManager Instance = new AlarmManager();

        /// <summary>Sets (or replaces) the alarm that sends this PendingIntent at the time and then every interval.</summary>
        public void SetRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
        {
            lock (AndroidDevice.AlarmsSet)
            {
                Cancel(operation);
                AndroidDevice.AlarmsSet.Add(new AndroidDevice.Alarm { Operation = operation, Trigger = triggerAtMillis, Interval = intervalMillis });
            }
        }

        public void Cancel(PendingIntent operation)
        {
            lock (AndroidDevice.AlarmsSet) AndroidDevice.AlarmsSet.RemoveAll(a => a.Operation == operation);
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000,
        NoCreate = 0x20000000,
        UpdateCurrent = 0x08000000
    }

    /// <summary>
    /// A token that sends an intent later. Two requests give the same token when kind, request code and the
    /// intent (action, data, component, categories) match; NoCreate only looks one up, UpdateCurrent replaces
    /// its extras, OneShot cancels it once sent.
    /// </summary>
    public sealed class PendingIntent : Java.Lang.Object
    {
        internal static readonly List<PendingIntent> Live = new List<PendingIntent>();

        readonly bool broadcast;
        readonly int requestCode;
        readonly PendingIntentFlags flags;
        internal Intent[] Intents;

        PendingIntent(bool broadcast, int requestCode, Intent[] intents, PendingIntentFlags flags)
        {
            this.broadcast = broadcast;
            this.requestCode = requestCode;
            this.flags = flags;
            Intents = intents;
        }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            Get(true, requestCode, new[] { intent }, flags);

        internal static PendingIntent Get(bool broadcast, int requestCode, Intent[] intents, PendingIntentFlags flags)
        {
            lock (Live)
            {
                var found = Live.Find(p => p.broadcast == broadcast && p.requestCode == requestCode && p.Intents.Last().FilterEquals(intents.Last()));
                if ((flags & PendingIntentFlags.NoCreate) != 0)
                    return found;
                var copies = intents.Select(i => i.Copy()).ToArray();
                if (found == null)
                    Live.Add(found = new PendingIntent(broadcast, requestCode, copies, flags));
                else if ((flags & PendingIntentFlags.UpdateCurrent) != 0)
                    found.Intents = copies;
                return found;
            }
        }

        public void Cancel()
        {
            lock (Live) Live.Remove(this);
        }

        internal bool IsLive { get { lock (Live) return Live.Contains(this); } }

        /// <summary>Sends the intent as the system would; false when the token has been cancelled.</summary>
        internal bool Send()
        {
            if (!IsLive)
                return false;
            if ((flags & PendingIntentFlags.OneShot) != 0)
                Cancel();
            foreach (var intent in Intents)
            {
                if (broadcast) AndroidDevice.SendBroadcast(intent.Copy());
                else AndroidDevice.StartActivity(intent.Copy());
            }
            return true;
        }

        public override string ToString() => Intents.Last().ToString();
    }

    /// <summary>Builds the activity PendingIntent that a notification tap sends.</summary>
    public class TaskStackBuilder : Java.Lang.Object
    {
        readonly List<Intent> intents = new List<Intent>();

        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder();

        /// <summary>Adds the parent activities that the manifest declares for the class; the app declares none.</summary>
        public TaskStackBuilder AddParentStack(Java.Lang.Class sourceActivityClass) => this;

        public TaskStackBuilder AddNextIntent(Intent nextIntent)
        {
            intents.Add(nextIntent);
            return this;
        }

        /// <summary>The first intent starts a new, cleared task: the running activities end.</summary>
        public PendingIntent GetPendingIntent(int requestCode, PendingIntentFlags flags)
        {
            intents[0].AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
            return PendingIntent.Get(false, requestCode, intents.ToArray(), flags);
        }
    }

    public enum NotificationImportance { High = 4 }

    [Flags]
    public enum NotificationDefaults { All = -1 }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
    }

    /// <summary>A built notification: what the shade shows and what a tap or a button sends.</summary>
    public class Notification : Java.Lang.Object
    {
        public NotificationDefaults Defaults { get; set; }
        internal string ChannelId, Title, Text;
        internal bool AutoCancel;
        internal PendingIntent ContentIntent;
        internal Android.Graphics.Bitmap Picture;
        internal List<AndroidX.Core.App.NotificationCompat.Action> Actions;
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();
        internal static readonly Dictionary<string, NotificationChannel> Channels = new Dictionary<string, NotificationChannel>();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (Channels) Channels[channel.Id] = channel;
        }

        /// <summary>Posts the notification, replacing one with the same tag and id.</summary>
        public void Notify(string tag, int id, Notification notification)
        {
            lock (AndroidDevice.Posted)
            {
                Cancel(tag, id);
                AndroidDevice.Posted.Add(new AndroidDevice.PostedNotification { Tag = tag, Id = id, Notification = notification });
            }
        }

        public void Cancel(string tag, int id)
        {
            lock (AndroidDevice.Posted) AndroidDevice.Posted.RemoveAll(p => p.Tag == tag && p.Id == id);
        }
    }
}
