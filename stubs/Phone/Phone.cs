// Stand-in phone: the state that the stand-ins of the Android host and of the outside libraries share
// (the device folder, the main thread, the screen's orientation, what the screen shows next, the device log). Not a real library.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace StandIn
{
    public static class Phone
    {
        static readonly List<string> events = new List<string>();
        static string folder;

        /// <summary>The device folder: ALRAFEN_DEVICE_DIR, else a folder under the system temp folder.</summary>
        public static string Folder
        {
            get
            {
                if (folder == null)
                {
                    folder = Environment.GetEnvironmentVariable("ALRAFEN_DEVICE_DIR");
                    if (string.IsNullOrEmpty(folder))
                        folder = Path.Combine(Path.GetTempPath(), "alrafen-device");
                    Directory.CreateDirectory(folder);
                }
                return folder;
            }
        }

        /// <summary>The app's main (UI) thread.</summary>
        public static MainLoop Main { get; private set; } = new MainLoop();

        /// <summary>Something the screen shows once (a toast, an opened address, a composed email).</summary>
        public static void Show(string line)
        {
            lock (events) events.Add(line);
        }

        /// <summary>What was shown since the last call.</summary>
        public static List<string> TakeShown()
        {
            lock (events)
            {
                var copy = new List<string>(events);
                events.Clear();
                return copy;
            }
        }

        /// <summary>A line of the device log (device.log in the device folder).</summary>
        public static void Log(string line)
        {
            lock (events) File.AppendAllText(Path.Combine(Folder, "device.log"), DateTime.Now.ToString("s") + " " + line + Environment.NewLine);
        }

        /// <summary>True while the screen is sideways (landscape). The Android stand-in turns it; Xamarin.Essentials' DeviceDisplay reads it.</summary>
        public static bool ScreenSideways { get; private set; }

        /// <summary>Raised on the main thread after the screen turned, as Android's configuration change arrives.</summary>
        public static event Action ScreenTurned;

        /// <summary>Turns the screen; the app hears of it on the main thread, after the work already queued there.</summary>
        public static void TurnScreen(bool sideways)
        {
            if (sideways == ScreenSideways)
                return;
            ScreenSideways = sideways;
            Main.Enqueue(() => ScreenTurned?.Invoke());
        }

        /// <summary>Forgets the folder read from the environment (a test sets ALRAFEN_DEVICE_DIR anew).</summary>
        public static void Reset()
        {
            folder = null;
            ScreenSideways = false;
            TakeShown();
            // a new main thread: the work and the async operations of the app that ran before end with it
            Main = new MainLoop { WaitingForUser = Main.WaitingForUser };
        }
    }

    /// <summary>
    /// The main thread: a queue run by the thread that drives the device. Work posted from any thread
    /// (BeginInvokeOnMainThread, timers, await continuations) waits here until RunUntilIdle runs it.
    /// </summary>
    public sealed class MainLoop : SynchronizationContext
    {
        readonly Queue<Action> queue = new Queue<Action>();
        int pending;
        Thread thread;
        readonly Stopwatch sinceOutside = Stopwatch.StartNew(); // since work last came from another thread (a timer, a task, an await)
        const int QuietMs = 3000; // async work with nothing coming for this long waits on the user (an in-page popup)

        /// <summary>When true, unfinished async work is waiting on the user (an open alert), so the loop is idle.</summary>
        public Func<bool> WaitingForUser { get; set; } = () => false;

        public bool IsMainThread => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsMainThread) d(state);
            else
            {
                using (var done = new ManualResetEventSlim())
                {
                    Enqueue(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }
        }

        public override SynchronizationContext CreateCopy() => this;
        public override void OperationStarted() => Interlocked.Increment(ref pending);
        public override void OperationCompleted() => Interlocked.Decrement(ref pending);

        public void Enqueue(Action action)
        {
            if (!IsMainThread)
                sinceOutside.Restart();
            lock (queue)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(queue);
            }
        }

        /// <summary>Makes the calling thread the main thread and runs its work until none is left.</summary>
        public void RunUntilIdle(int timeoutMs = 15000)
        {
            thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < timeoutMs)
            {
                Action next = null;
                lock (queue)
                {
                    if (queue.Count > 0) next = queue.Dequeue();
                    else if (pending <= 0 || WaitingForUser() || sinceOutside.ElapsedMilliseconds > QuietMs) break;
                    else Monitor.Wait(queue, 20);
                }
                if (next == null) continue;
                try { next(); }
                catch (Exception e) { Phone.Show("crash: " + e); Phone.Log("crash: " + e); }
            }
        }
    }
}
