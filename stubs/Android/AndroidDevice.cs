// Stand-in device: the Android system's side of the phone (launcher, back key, activity stack, broadcast
// delivery, notification shade, alarms, home-screen widgets, boot), as the device program and the tests
// drive it. All of it runs on the phone's main thread (StandIn.Phone.Main). Not a real API.
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Content.PM;
using Android.Widget;

namespace StandIn
{
    public static partial class AndroidDevice
    {
        internal sealed class Alarm { public PendingIntent Operation; public long Trigger, Interval; }
        internal sealed class PostedNotification { public string Tag; public int Id; public Notification Notification; }
        internal sealed class Widget { public Type Provider; public RemoteViews Views; }

        static readonly List<Activity> stack = new List<Activity>();
        internal static readonly List<Alarm> AlarmsSet = new List<Alarm>();
        internal static readonly List<PostedNotification> Posted = new List<PostedNotification>();
        internal static readonly SortedDictionary<int, Widget> WidgetsPlaced = new SortedDictionary<int, Widget>();
        static int lastWidgetId;
        static bool phoneSideways;
        static Assembly[] apps;
        static List<Type> appTypes;
        static XDocument manifest;

        /// <summary>The activity on top of the back stack, or null.</summary>
        public static Activity TopActivity { get { lock (stack) return stack.LastOrDefault(); } }

        /// <summary>Starts the app: the [Activity(MainLauncher = true)] class found in these assemblies, with a launcher intent, through its lifecycle.</summary>
        public static void Launch(params Assembly[] appAssemblies)
        {
            apps = appAssemblies.Length > 0 ? appAssemblies : null;
            appTypes = null;
            var intent = Application.Context.PackageManager.GetLaunchIntentForPackage(Application.Context.PackageName);
            Settle(() => Start(intent));
            // The launcher activity starts the next one from a background task: wait for it.
            var clock = Stopwatch.StartNew();
            while (TopActivity?.GetType() == intent.ComponentType && clock.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(10);
                Phone.Main.RunUntilIdle();
            }
        }

        /// <summary>The back key, sent to the top activity; false when no activity is left.</summary>
        public static bool Back()
        {
            Settle(() => TopActivity?.OnBackPressed());
            return TopActivity != null;
        }

        /// <summary>Turns the phone between upright and sideways; says how the phone and its screen are then.</summary>
        public static string Rotate()
        {
            phoneSideways = !phoneSideways;
            ScreenMayTurn();
            return $"the phone is {(phoneSideways ? "sideways" : "upright")}, the screen {(Phone.ScreenSideways ? "sideways" : "upright")}";
        }

        /// <summary>The screen follows the phone, unless the top activity asks for portrait.</summary>
        internal static void ScreenMayTurn() => Phone.TurnScreen(phoneSideways && TopActivity?.RequestedOrientation != ScreenOrientation.Portrait);

        /// <summary>The posted notifications, one line each, numbered from 1.</summary>
        public static IList<string> Notifications()
        {
            lock (Posted)
                return Posted.Select((p, i) => $"{i + 1}. {p.Notification.Title}: {p.Notification.Text}"
                    + (p.Notification.Picture != null ? " (picture)" : "")
                    + (p.Notification.Actions.Count > 0 ? " [" + string.Join(" | ", p.Notification.Actions.Select(a => a.Title)) + "]" : "")).ToList();
        }

        /// <summary>Taps notification n (sends its content PendingIntent).</summary>
        public static void OpenNotification(int n)
        {
            var posted = PostedAt(n);
            Settle(() =>
            {
                if (posted.Notification.AutoCancel)
                    NotificationManager.Instance.Cancel(posted.Tag, posted.Id);
                posted.Notification.ContentIntent?.Send();
            });
        }

        /// <summary>Taps the action button with this title on notification n.</summary>
        public static void NotificationAction(int n, string title)
        {
            var action = PostedAt(n).Notification.Actions.First(a => a.Title == title);
            Settle(() => action.ActionIntent?.Send());
        }

        static PostedNotification PostedAt(int n)
        {
            lock (Posted) return Posted[n - 1];
        }

        /// <summary>The alarms set, one line each.</summary>
        public static IList<string> Alarms()
        {
            lock (AlarmsSet)
                return AlarmsSet.Select((a, i) => $"{i + 1}. {a.Operation} at {DateTimeOffset.FromUnixTimeMilliseconds(a.Trigger).LocalDateTime:yyyy-MM-dd HH:mm}"
                    + (a.Interval > 0 ? " every " + Every(TimeSpan.FromMilliseconds(a.Interval)) : "")).ToList();
        }

        static string Every(TimeSpan t) =>
            t.TotalDays >= 1 && t.TotalDays % 1 == 0 ? t.TotalDays + " d" : t.TotalHours >= 1 && t.TotalHours % 1 == 0 ? t.TotalHours + " h" : t.TotalMinutes + " min";

        /// <summary>Delivers every set alarm's broadcast as if its time had come (repeating ones stay set, for their next time).</summary>
        public static void FireAlarms()
        {
            List<Alarm> due;
            lock (AlarmsSet) due = AlarmsSet.ToList();
            Settle(() =>
            {
                var now = DateTimeOffset.Now.ToUnixTimeMilliseconds();
                foreach (var alarm in due)
                {
                    if (alarm.Operation.Send() && alarm.Interval > 0)
                    {
                        do alarm.Trigger += alarm.Interval; while (alarm.Trigger <= now);
                    }
                    else
                        lock (AlarmsSet) AlarmsSet.Remove(alarm);
                }
            });
        }

        /// <summary>Each widget's RemoteViews, as lines.</summary>
        public static IList<string> Widgets()
        {
            var lines = new List<string>();
            lock (WidgetsPlaced)
                foreach (var w in WidgetsPlaced)
                {
                    lines.Add($"widget {w.Key}: {w.Value.Provider.Name}" + (w.Value.Views == null ? " (empty)" : $" ({ResourceName("Layout", w.Value.Views.Layout)})"));
                    foreach (var (viewId, what, value) in w.Value.Views?.Actions ?? new List<(int, string, object)>())
                        lines.Add($"  {ResourceName("Id", viewId)} {what}: " + (what == "setImageResource" ? ResourceName("Drawable", (int)value)
                            : what == "setBackgroundColor" ? new Android.Graphics.Color((int)value).ToString() : value?.ToString()));
                }
            return lines;
        }

        /// <summary>Adds a home-screen widget of the app's provider: "vertical" or "horizontal".</summary>
        public static void AddWidget(string kind)
        {
            var provider = AppTypes.First(t => typeof(AppWidgetProvider).IsAssignableFrom(t)
                && t.GetCustomAttributes<MetaDataAttribute>(false).Any(m => m.Name == "android.appwidget.provider" && m.Resource.EndsWith(kind, StringComparison.OrdinalIgnoreCase)));
            Settle(() => PlaceWidget(provider));
        }

        /// <summary>Taps widget `id` (sends the click PendingIntent set on its views).</summary>
        public static void TapWidget(int id)
        {
            PendingIntent click;
            lock (WidgetsPlaced) click = WidgetsPlaced[id].Views?.Actions.Where(a => a.What == "click").Select(a => (PendingIntent)a.Value).LastOrDefault();
            Settle(() => click?.Send());
        }

        /// <summary>Sends BOOT_COMPLETED after a restart: the app's activities, alarms, notifications and pending intents are gone; widgets stay and get their update.</summary>
        public static void Boot()
        {
            Settle(() =>
            {
                lock (stack) stack.Clear();
                lock (AlarmsSet) AlarmsSet.Clear();
                lock (Posted) Posted.Clear();
                lock (PendingIntent.Live) PendingIntent.Live.Clear();
                List<IGrouping<Type, int>> providers;
                lock (WidgetsPlaced) providers = WidgetsPlaced.GroupBy(w => w.Value.Provider, w => w.Key).ToList();
                foreach (var p in providers)
                {
                    SendBroadcast(new Intent(AppWidgetManager.ActionAppwidgetEnabled) { ComponentType = p.Key });
                    SendBroadcast(new Intent(AppWidgetManager.ActionAppwidgetUpdate) { ComponentType = p.Key }.PutExtra(AppWidgetManager.ExtraAppwidgetIds, p.ToArray()));
                }
                SendBroadcast(new Intent("android.intent.action.BOOT_COMPLETED"));
            });
        }

        /// <summary>Forgets all device state (activities, alarms, notifications, pending intents, widgets, the ad test hook), for a fresh test.</summary>
        public static void Reset()
        {
            lock (stack) stack.Clear();
            lock (AlarmsSet) AlarmsSet.Clear();
            lock (Posted) Posted.Clear();
            lock (PendingIntent.Live) PendingIntent.Live.Clear();
            lock (WidgetsPlaced) WidgetsPlaced.Clear();
            lastWidgetId = 0;
            phoneSideways = false;
            apps = null;
            appTypes = null;
            manifest = null;
            Android.Gms.Ads.MobileAds.FillForTest = false;
            Android.Gms.Ads.Reward.RewardedVideoAd.Instance = new Android.Gms.Ads.Reward.RewardedVideoAd();
        }

        static void Settle(Action action)
        {
            Phone.Main.Enqueue(action);
            Phone.Main.RunUntilIdle();
        }

        internal static int PlaceWidget(Type provider)
        {
            int id;
            bool first;
            lock (WidgetsPlaced)
            {
                first = !WidgetsPlaced.Values.Any(w => w.Provider == provider);
                WidgetsPlaced[id = ++lastWidgetId] = new Widget { Provider = provider };
            }
            if (first)
                SendBroadcast(new Intent(AppWidgetManager.ActionAppwidgetEnabled) { ComponentType = provider });
            SendBroadcast(new Intent(AppWidgetManager.ActionAppwidgetUpdate) { ComponentType = provider }.PutExtra(AppWidgetManager.ExtraAppwidgetIds, new[] { id }));
            return id;
        }

        internal static void StartActivity(Intent intent) => Phone.Main.Enqueue(() => Start(intent));

        internal static void SendBroadcast(Intent intent) => Phone.Main.Enqueue(() => Deliver(intent));

        static void Start(Intent intent)
        {
            var type = intent.ComponentType;
            if (type == null)
            {
                // An implicit view intent: the phone's browser or store opens the address.
                Phone.Show("open: " + intent.Data);
                return;
            }
            var top = TopActivity;
            if (intent.IsLauncher && top != null)
                return; // the app's task comes to the front as it is
            if ((intent.Flags & ActivityFlags.ClearTask) != 0 && (intent.Flags & ActivityFlags.NewTask) != 0)
            {
                // a new, cleared task: the running activities end before the new one starts
                List<Activity> running;
                lock (stack)
                {
                    running = stack.ToList();
                    stack.Clear();
                }
                top?.Pause();
                running.ForEach(a => a.Destroy());
                top = null;
            }
            var attribute = type.GetCustomAttribute<ActivityAttribute>();
            if (top != null && top.GetType() == type && (attribute?.LaunchMode == LaunchMode.SingleTop || (intent.Flags & ActivityFlags.SingleTop) != 0))
            {
                top.Pause();
                top.NewIntent(intent);
                top.Resume();
                return;
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            top?.Pause();
            lock (stack) stack.Add(activity);
            activity.Create();
            if (!activity.IsFinishing)
                activity.Resume();
            if (top != null && top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                top.Finish();
            ScreenMayTurn();
        }

        internal static void Finished(Activity activity)
        {
            bool wasTop;
            lock (stack)
            {
                if (!stack.Contains(activity))
                    return;
                wasTop = stack.Last() == activity;
                stack.Remove(activity);
            }
            if (wasTop)
                activity.Pause();
            activity.Destroy();
            if (wasTop)
                TopActivity?.Resume();
            ScreenMayTurn();
        }

        /// <summary>Hands the broadcast to each registered receiver that it names, or whose [IntentFilter] takes its action.</summary>
        static void Deliver(Intent intent)
        {
            var receivers = AppTypes.Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && t.IsDefined(typeof(BroadcastReceiverAttribute), false)
                && (intent.ComponentType != null ? t == intent.ComponentType
                    : t.GetCustomAttributes<IntentFilterAttribute>(false).Any(f => f.Actions.Contains(intent.Action)))).ToList();
            foreach (var type in receivers)
                ((BroadcastReceiver)Activator.CreateInstance(type)).OnReceive(Application.Context, intent);
        }

        /// <summary>The app's types: from the assemblies given to Launch, else from the loaded assemblies built against this stand-in.</summary>
        internal static IEnumerable<Type> AppTypes
        {
            get
            {
                if (appTypes != null)
                    return appTypes;
                var assemblies = apps ?? AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "Mono.Android")).ToArray();
                var types = assemblies.SelectMany(a =>
                {
                    try { return a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
                }).ToList();
                if (apps != null)
                    appTypes = types;
                return types;
            }
        }

        /// <summary>The app's AndroidManifest.xml, beside the app; null when there is none.</summary>
        internal static XDocument Manifest
        {
            get
            {
                var file = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
                return manifest ?? (manifest = File.Exists(file) ? XDocument.Load(file) : null);
            }
        }

        static Type ResourceClass(string kind) => AppTypes.FirstOrDefault(t => t.Name == kind && t.DeclaringType?.Name == "Resource");

        /// <summary>The name of resource `id` of this kind (Drawable, Layout, Id) in the app's Resource class.</summary>
        internal static string ResourceName(string kind, int id) =>
            ResourceClass(kind)?.GetFields().FirstOrDefault(f => f.IsLiteral && f.FieldType == typeof(int) && (int)f.GetValue(null) == id)?.Name ?? id.ToString();

        internal static int ResourceId(string kind, string name) => (int)ResourceClass(kind).GetField(name).GetValue(null);
    }
}
