// Stand-in device, Forms side: the open alert, action sheet or prompt, the pages on the screen with their
// appearing and disappearing, the back key and the custom renderers, as the device program drives them.
// Not a real API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Application = Xamarin.Forms.Application;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace StandIn
{
    public static class FormsDevice
    {
        static readonly object listener = new object();
        static readonly List<object> dialogs = new List<object>();
        static readonly ConditionalWeakTable<VisualElement, object> renderers = new ConditionalWeakTable<VisualElement, object>();
        static readonly ConditionalWeakTable<ScrollView, object> scrollViews = new ConditionalWeakTable<ScrollView, object>();
        static List<Page> shown = new List<Page>();
        static string promptText;

        /// <summary>The open alert (AlertArguments), action sheet (ActionSheetArguments) or prompt (PromptArguments), or null.</summary>
        public static object Dialog => dialogs.LastOrDefault();

        internal static void Listen()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(listener, Page.AlertSignalName, (p, a) => dialogs.Add(a));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(listener, Page.ActionSheetSignalName, (p, a) => dialogs.Add(a));
            MessagingCenter.Subscribe<Page, PromptArguments>(listener, Page.PromptSignalName, (p, a) => { dialogs.Add(a); promptText = a.InitialValue; });
            // the apps' own popups over a shown page (ClassId DisplayPopUp) wait on the user too, once shown and their animations done
            Phone.Main.WaitingForUser = () => Dialog != null || (!FastTicker.Running && PopUp(Application.Current) is ContentView c && c.IsVisible && c.Content is VisualElement v && v.IsVisible && v.Opacity > 0);
        }

        internal static int Runs;

        /// <summary>Forgets dialogs, shown pages and the current application (a fresh start).</summary>
        public static void Reset()
        {
            Runs++;
            dialogs.Clear();
            shown.Clear();
            promptText = null;
            Application.ClearCurrent();
            Ticker.SetDefault(null);
            // the layout pass that the app before queued on its main thread went with it: Forms must not wait for it
            var statics = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
            typeof(Layout).GetField("s_relayoutInProgress", statics).SetValue(null, false);
            ((System.Collections.IList)typeof(Layout).GetField("s_resolutionList", statics).GetValue(null)).Clear();
        }

        /// <summary>The application that this activity loaded, or null.</summary>
        public static Application AppOf(Activity activity) => (activity as FormsAppCompatActivity)?.application;

        /// <summary>The top modal page, else the main page.</summary>
        public static Page RootPage(Application app)
        {
            var modals = app?.NavigationProxy.ModalStack;
            return modals?.Count > 0 ? modals[modals.Count - 1] : app?.MainPage;
        }

        /// <summary>The pages on the screen, outermost first (containers, then their current pages).</summary>
        public static List<Page> ShownPages(Application app)
        {
            var pages = new List<Page>();
            for (var page = RootPage(app); page != null;)
            {
                pages.Add(page);
                if (page is FlyoutPage flyout)
                {
                    if (flyout.IsPresented && flyout.Flyout != null)
                        pages.Add(flyout.Flyout);
                    page = flyout.Detail;
                }
                else
                    page = (page as IPageContainer<Page>)?.CurrentPage;
            }
            return pages;
        }

        /// <summary>Sends Disappearing to pages that left the screen and Appearing to those that came (enabling the
        /// app's pages, so that their alerts are sent); true if any did.</summary>
        public static bool Settle(Application app)
        {
            var now = ShownPages(app);
            var gone = shown.Where(p => !now.Contains(p)).Reverse().ToList();
            var come = now.Where(p => !shown.Contains(p)).ToList();
            shown = now;
            foreach (var root in new[] { app?.MainPage }.Concat(app?.NavigationProxy.ModalStack ?? new Page[0]))
                Enable(root);
            now.ForEach(ScrollAtOnce);
            gone.ForEach(p => p.SendDisappearing());
            come.ForEach(p => p.Layout(new Rectangle(Point.Zero, Device.Info.ScaledScreenSize))); // the phone lays out what it shows
            come.ForEach(p => p.SendAppearing());
            return gone.Count + come.Count > 0;
        }

        /// <summary>The top overlay that the app marks as its own popup (ClassId "DisplayPopUp") on a shown page, or null;
        /// while one is open the app waits on the user.</summary>
        public static View PopUp(Application app) => ShownPages(app).OfType<ContentPage>()
            .SelectMany(p => (p.Content as Layout<View>)?.Children ?? Enumerable.Empty<View>()).LastOrDefault(c => c.ClassId == "DisplayPopUp");

        // the phone's scroll views scroll at once when asked, so ScrollToAsync completes
        static void ScrollAtOnce(Element e)
        {
            if (e is ScrollView sv && !scrollViews.TryGetValue(sv, out _))
            {
                scrollViews.Add(sv, null);
                sv.ScrollToRequested += (s, a) => ((IScrollViewController)sv).SendScrollFinished();
            }
            foreach (var child in ((IElementController)e).LogicalChildren)
                ScrollAtOnce(child);
        }

        // pages with a renderer on a phone: all in the navigation stacks, tabs and modal stack
        static void Enable(Page page)
        {
            if (page == null)
                return;
            page.IsPlatformEnabled = true;
            foreach (var view in page.Descendants().OfType<View>())
                view.IsPlatformEnabled = true;
            foreach (var child in page.LogicalChildren.OfType<Page>())
                Enable(child);
        }

        /// <summary>The Forms back key: the top modal page (else the main page) gets it; false if nothing handled it.</summary>
        public static bool Back(Application app) => RootPage(app)?.SendBackButtonPressed() ?? false;

        /// <summary>The native view of the view's [ExportRenderer] renderer, created when first shown; null if it has none.</summary>
        public static object NativeView(VisualElement view)
        {
            if (!renderers.TryGetValue(view, out var renderer))
            {
                var type = Registrar.Registered.GetHandlerType(view.GetType());
                if (type != null && typeof(IShownRenderer).IsAssignableFrom(type))
                {
                    try
                    {
                        var withContext = type.GetConstructor(new[] { typeof(Context) });
                        renderer = withContext != null ? withContext.Invoke(new object[] { Forms.Context }) : Activator.CreateInstance(type);
                        ((IShownRenderer)renderer).SetElement(view);
                    }
                    catch (Exception e) { Phone.Show("crash: " + e); Phone.Log("crash: " + e); }
                }
                renderers.AddOrUpdate(view, renderer);
            }
            return (renderer as IShownRenderer)?.NativeView;
        }

        static IList<string> Buttons(object dialog)
        {
            switch (dialog)
            {
                case AlertArguments a: return new[] { a.Accept, a.Cancel }.Where(b => b != null).ToList();
                case ActionSheetArguments s: return new[] { s.Destruction }.Concat(s.Buttons ?? new string[0]).Concat(new[] { s.Cancel }).Where(b => b != null).ToList();
                case PromptArguments p: return new[] { p.Accept, p.Cancel }.Where(b => b != null).ToList();
                default: return new string[0];
            }
        }

        /// <summary>The open dialog as the screen shows it.</summary>
        public static IList<string> DialogLines()
        {
            var lines = new List<string>();
            var d = Dialog;
            if (d == null)
                return lines;
            dynamic any = d;
            lines.Add("-- " + (any.Title ?? "") + " --");
            if (!(d is ActionSheetArguments) && !string.IsNullOrEmpty(any.Message))
                lines.Add(any.Message);
            if (d is PromptArguments prompt)
                lines.Add("text: " + (promptText ?? "") + (string.IsNullOrEmpty(promptText) && prompt.Placeholder != null ? "(" + prompt.Placeholder + ")" : ""));
            lines.Add(string.Join(" ", Buttons(d).Select(b => "[" + b + "]")));
            return lines;
        }

        /// <summary>Fills the open prompt's text; false if no prompt is open.</summary>
        public static bool TypeIntoPrompt(string text)
        {
            if (!(Dialog is PromptArguments))
                return false;
            promptText = text;
            return true;
        }

        /// <summary>Presses a button of the open dialog (exact, then contained, case-insensitive); a prompt takes other text as its answer.</summary>
        public static bool Answer(string button)
        {
            var d = Dialog;
            var buttons = Buttons(d);
            var hit = buttons.FirstOrDefault(b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase))
                ?? buttons.FirstOrDefault(b => b.IndexOf(button, StringComparison.OrdinalIgnoreCase) >= 0);
            if (d == null || (hit == null && !(d is PromptArguments)))
                return false;
            dialogs.Remove(d);
            switch (d)
            {
                case AlertArguments a: a.SetResult(hit == a.Accept); break;
                case ActionSheetArguments s: s.SetResult(hit); break;
                case PromptArguments p: p.SetResult(hit == null ? button : hit == p.Accept ? promptText : null); break;
            }
            return true;
        }

        /// <summary>The back key on an open dialog: it closes as cancelled.</summary>
        public static void Dismiss()
        {
            var d = Dialog;
            dialogs.Remove(d);
            (d as AlertArguments)?.SetResult(false);
            (d as ActionSheetArguments)?.SetResult(null);
            (d as PromptArguments)?.SetResult(null);
        }
    }
}
