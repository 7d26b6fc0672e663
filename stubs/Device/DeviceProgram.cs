// Stand-in device program: starts the app's launcher activity on the stand-in Android device, prints the
// phone's text screen and carries out the touch and system commands that the README lists, read one
// a line. Tests drive the same device through DeviceProgram's methods. Not a real program.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xamarin.Forms;

namespace StandIn
{
    public static class DeviceProgram
    {
        const string Usage = "commands: tap TEXT | type NAME TEXT | pick NAME ITEM | date NAME YYYY-MM-DD | toggle NAME | back | answer BUTTON"
            + " | notifications | open N | action N TITLE | alarms | fire | widgets | addwidget vertical|horizontal | tapwidget N | rotate | boot | push TITLE | MESSAGE | HTML"
            + " | gallery FILE | quit";

        static List<string> notes = new List<string>();

        sealed class Note : Exception
        {
            public Note(string message) : base(message) { }
        }

        /// <summary>Reads commands from standard input, one a line, printing the screen after the start and after each.</summary>
        public static void Main(string[] args)
        {
            Console.WriteLine(Start());
            var input = new BlockingCollection<string>();
            new Thread(() =>
            {
                string read;
                while ((read = Console.ReadLine()) != null)
                    input.Add(read);
                input.CompleteAdding();
            }) { IsBackground = true }.Start();
            while (!input.IsCompleted)
            {
                // while the device waits for the next line, time goes on: the main thread runs its queue and timers
                if (!input.TryTake(out var line, 2))
                {
                    Phone.Main.RunUntilIdle(50);
                    continue;
                }
                if (line.Trim() == "quit")
                    break;
                if (line.Trim().Length == 0)
                    continue;
                Console.WriteLine("> " + line.Trim());
                Console.WriteLine(Do(line));
            }
        }

        /// <summary>Starts the app afresh (the launcher activity of AlraFen.Droid) on the calling thread, which becomes the main thread; returns the screen.</summary>
        public static string Start()
        {
            Phone.Reset();
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US") { NumberFormat = { PercentDecimalDigits = 2 } }; // the phone's language and region, as Android formats them
            CultureInfo.CurrentCulture.ClearCachedData();
            FormsDevice.Reset();
            AndroidDevice.Reset();
            return Run(() => AndroidDevice.Launch(Assembly.Load("AlraFen.Droid")));
        }

        /// <summary>Carries out one command line, lets the work it starts settle and returns the screen.</summary>
        public static string Do(string commandLine)
        {
            var line = commandLine.Trim();
            var space = line.IndexOf(' ');
            var verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            var arg = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (verb)
            {
                case "tap": return Run(() => Tap(arg));
                case "type": return Run(() => { if (!FormsDevice.TypeIntoPrompt(arg)) WithName(arg, e => e is Entry || e is Editor || e is TimePicker, (e, text) => InDialog((VisualElement)e, () => { if (e is TimePicker tp) tp.Time = TimeSpan.ParseExact(text, "hh\\:mm", CultureInfo.InvariantCulture); else ((InputView)e).Text = text.Substring(0, Math.Min(text.Length, ((InputView)e).MaxLength)); })); }); // the keyboard keeps to MaxLength
                case "pick": return Run(() => WithName(arg, e => e is Picker, (e, item) => InDialog((Picker)e, () => Pick((Picker)e, item))));
                case "date": return Run(() => WithName(arg, e => e is DatePicker, (e, date) => InDialog((DatePicker)e, () => ((DatePicker)e).Date = DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture))));
                case "toggle": return Run(() => WithName(arg, e => e is Switch || e is CheckBox, (e, _) => { if (e is Switch s) s.IsToggled = !s.IsToggled; else ((CheckBox)e).IsChecked = !((CheckBox)e).IsChecked; }));
                case "back": return Run(Back);
                case "answer": return Run(() => { if (!FormsDevice.Answer(arg)) throw new Note("no dialog button: " + arg); });
                case "notifications": return Run(() => notes.AddRange(AndroidDevice.Notifications()));
                case "open": return Run(() => AndroidDevice.OpenNotification(int.Parse(arg)));
                case "action":
                    var parts = arg.Split(new[] { ' ' }, 2);
                    return Run(() => AndroidDevice.NotificationAction(int.Parse(parts[0]), parts.Length > 1 ? parts[1] : ""));
                case "alarms": return Run(() => notes.AddRange(AndroidDevice.Alarms()));
                case "fire": return Run(AndroidDevice.FireAlarms);
                case "widgets": return Run(() => notes.AddRange(AndroidDevice.Widgets()));
                case "addwidget": return Run(() => AndroidDevice.AddWidget(arg));
                case "tapwidget": return Run(() => AndroidDevice.TapWidget(int.Parse(arg)));
                case "rotate": return Run(() => notes.Add(AndroidDevice.Rotate()));
                case "boot": return Run(AndroidDevice.Boot);
                case "push":
                    var push = arg.Split(new[] { '|' }, 3);
                    return Run(() => Microsoft.AppCenter.Push.Push.Deliver(push[0].Trim(), push.Length > 1 ? push[1].Trim() : null, // no "| MESSAGE": a push without a message
                        push.Length > 2 ? new Dictionary<string, string> { ["HTML"] = push[2].Trim() } : null));
                case "gallery": return Run(() => Plugin.Media.CrossMedia.NextPickedFile = arg);
                case "quit": return "";
                default: return Usage;
            }
        }

        /// <summary>The screen as it is now.</summary>
        public static string Screen() => Run(() => { });

        static string Run(Action action)
        {
            notes = new List<string>();
            Phone.Main.Enqueue(() =>
            {
                try { action(); }
                catch (Note e) { notes.Add("? " + e.Message); }
            });
            string screen = null, before;
            var rounds = 0;
            do
            {
                // work started on other threads (a Task that starts an activity) may post to the main thread a little later
                before = screen;
                var changed = true;
                for (var i = 0; i < 20 && changed; i++)
                {
                    Phone.Main.RunUntilIdle();
                    Phone.Main.Enqueue(() => changed = FormsDevice.Settle(App(out _)));
                    Phone.Main.RunUntilIdle();
                }
                screen = Current().ToString();
                Thread.Sleep(30);
            }
            while (screen != before && ++rounds < 10);
            var lines = new List<string>(notes) { screen };
            lines.AddRange(FormsDevice.DialogLines());
            lines.AddRange(Phone.TakeShown());
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>The app shown by the top activity; heading says what shows instead when there is none.</summary>
        static Application App(out string heading)
        {
            heading = null;
            var top = AndroidDevice.TopActivity;
            if (top == null)
                heading = "(home screen)";
            var app = FormsDevice.AppOf(top);
            if (top != null && app == null)
                heading = "[" + top.GetType().Name + "]";
            return app;
        }

        static TextScreen Current() => new TextScreen(App(out var heading), heading);

        static void Tap(string text)
        {
            text = text.Trim('[', ']', '*', '<', '>');
            if (FormsDevice.Dialog != null)
            {
                if (!FormsDevice.Answer(text))
                    throw new Note("no dialog button: " + text);
                return;
            }
            var screen = Current();
            var items = screen.Items.Where(i => (i.Tap != null || i.Disabled) && !string.IsNullOrEmpty(i.Text)).ToList();
            var popUp = FormsDevice.PopUp(App(out _)); // an open popup covers the page's content
            if (popUp != null)
                items = items.Where(i => i.Element == null ? screen.Items.IndexOf(i) < screen.Chrome : i.Element == popUp || Ancestors(i.Element).Contains(popUp)).ToList();
            var row = text.IndexOf(" > "); // LINE > PART: a part of the list row, or a span of the label, that holds LINE
            if (row > 0)
            {
                items = items.Intersect(screen.Parts(text.Substring(0, row))).ToList();
                text = text.Substring(row + 3).Trim('[', ']');
            }
            var hit = items.FirstOrDefault(i => string.Equals(i.Text.Trim().Trim('*'), text, StringComparison.OrdinalIgnoreCase))
                ?? items.FirstOrDefault(i => i.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                ?? throw new Note("nothing to tap: " + text);
            if (hit.Disabled)
                throw new Note("disabled: " + text); // a phone ignores touches on a disabled view
            hit.Tap();
        }

        static void Back()
        {
            if (FormsDevice.Dialog != null)
                FormsDevice.Dismiss();
            else
                AndroidDevice.Back();
        }

        /// <summary>A picker's dialog or the keyboard: the control is focused while it is open and unfocused when it closes.</summary>
        static void InDialog(VisualElement control, Action choose)
        {
            ((IElementController)control).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            choose();
            ((IElementController)control).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
        }

        static void Pick(Picker picker, string item)
        {
            var index = picker.Items.ToList().FindIndex(i => string.Equals(i, item, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                index = picker.Items.ToList().FindIndex(i => i.IndexOf(item, StringComparison.OrdinalIgnoreCase) >= 0);
            if (index < 0)
                throw new Note("no item " + item + " in " + string.Join(", ", picker.Items));
            picker.SelectedIndex = index;
        }

        /// <summary>Splits "NAME REST" where NAME (quoted, or the shortest run of words that resolves) names a wanted control; acts on it with REST.</summary>
        static void WithName(string arg, Func<Element, bool> wanted, Action<Element, string> act)
        {
            var screen = Current();
            var enabled = act;
            act = (control, rest) =>
            {
                if (screen.Items.Any(i => i.Element == control && i.Disabled))
                    throw new Note("disabled: " + arg.Substring(0, arg.Length - rest.Length).Trim().Trim('"')); // a phone ignores touches on a disabled view
                enabled(control, rest);
            };
            if (arg.StartsWith("\"") && arg.IndexOf('"', 1) > 0)
            {
                var end = arg.IndexOf('"', 1);
                act(Find(screen, arg.Substring(1, end - 1), wanted) ?? throw new Note("no control named " + arg.Substring(0, end + 1)), arg.Substring(end + 1).Trim());
                return;
            }
            var words = arg.Split(' ');
            for (var k = 1; k <= words.Length; k++)
            {
                var control = Find(screen, string.Join(" ", words.Take(k)), wanted);
                if (control != null)
                {
                    act(control, string.Join(" ", words.Skip(k)));
                    return;
                }
            }
            throw new Note("no control named in: " + arg);
        }

        /// <summary>A visible wanted control: by x:Name (or inside the named container), placeholder, title or the name the
        /// screen prints for it, else beside a label with that text.</summary>
        static Element Find(TextScreen screen, string name, Func<Element, bool> wanted)
        {
            var controls = screen.Items.Select(i => i.Element).Where(e => e != null && wanted(e)).Distinct().ToList();
            if (screen.Names.TryGetValue(name, out var named))
            {
                var inside = controls.FirstOrDefault(c => c == named || Ancestors(c).Contains(named));
                if (inside != null)
                    return inside;
            }
            var byText = controls.FirstOrDefault(c => string.Equals((c as Entry)?.Placeholder ?? (c as Editor)?.Placeholder ?? (c as Picker)?.Title, name, StringComparison.OrdinalIgnoreCase))
                ?? screen.Items.Where(i => i.Line != null && i.Line.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase)).Select(i => i.Element).FirstOrDefault(controls.Contains);
            if (byText != null)
                return byText;
            var label = screen.Items.FindIndex(i => i.Element is Label && string.Equals(i.Text?.Trim(), name, StringComparison.OrdinalIgnoreCase));
            if (label < 0)
                return null;
            if (screen.Items[label].Line == null) // a label in a list row: the control in that row
            {
                var end = screen.Items.FindIndex(label, i => i.Line != null);
                var start = screen.Items.FindLastIndex(label, i => i.Line != null) + 1;
                var inRow = screen.Items.GetRange(start, end - start).Select(i => i.Element).FirstOrDefault(controls.Contains);
                if (inRow != null)
                    return inRow;
            }
            return screen.Items.Skip(label).Select(i => i.Element).FirstOrDefault(controls.Contains)
                ?? screen.Items.Take(label).Reverse().Select(i => i.Element).FirstOrDefault(controls.Contains);
        }

        static IEnumerable<Element> Ancestors(Element e)
        {
            for (var p = e.Parent; p != null; p = p.Parent)
                yield return p;
        }
    }
}
