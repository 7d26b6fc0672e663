using System;
using System.IO;
using System.Threading;
using StandIn;

namespace AlraFen.Tests
{
    /// <summary>The stand-in device for a test: a fresh device folder, then the app started from its launcher.</summary>
    static class TestPhone
    {
        /// <summary>Starts the app on a fresh device; returns the first screen.</summary>
        public static string Start()
        {
            UseFreshFolder();
            return DeviceProgram.Start();
        }

        /// <summary>Starts the app on a fresh device and answers its first-run questions (the trip in `days` days, the hotel answer); back on the countdown.</summary>
        public static void StartWithTrip(int days, string hotel = "YES")
        {
            Start();
            Do("date popDatePicker " + DateTime.Today.AddDays(days).ToString("yyyy-MM-dd"));
            Do("tap " + hotel);
            Do("tap Done");
            ClosePastDuePopUp(Do("back"));
        }

        /// <summary>A fresh device folder, for tests that call the app's code without starting it.</summary>
        public static void UseFreshFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "alrafen-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("ALRAFEN_DEVICE_DIR", folder);
            StandIn.Phone.Reset();
            // no test reaches outside this machine: the blog feed points at a closed loopback port unless a test serves one
            AlraFen.Models.AppSettings.BlogFeedUrl = "http://127.0.0.1:9/feed";
        }

        /// <summary>Carries out one device command; returns the screen after it.</summary>
        public static string Do(string command) => DeviceProgram.Do(command);

        /// <summary>Waits (real time: an app that polls for its ad every 500 ms) until the screen shows the text.</summary>
        public static string WaitFor(string text, int seconds)
        {
            var screen = "";
            for (var i = 0; i < seconds && !screen.Contains(text); i++)
            {
                Thread.Sleep(1000);
                screen = Do("widgets");
            }
            return screen;
        }

        /// <summary>Closes the main screen's past-due popup ("Sent Notifications"), which covers the page, where this screen shows it.</summary>
        public static void ClosePastDuePopUp(string screen)
        {
            if (screen.Contains("[Go to notifications now]"))
            {
                Do("tap Go to notifications now");
                Do("back");
            }
        }

        /// <summary>The app started again on the same device folder (what was saved stays).</summary>
        public static string Restart() => DeviceProgram.Start();
    }
}
