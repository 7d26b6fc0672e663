// Stand-in device: the phone's text screen. It reads the shown Forms pages and their visible views in
// order, and keeps what a touch can reach on each line. Not a real API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIn
{
    /// <summary>One line of the screen (Line null: not printed) and what tapping it does (Disabled: nothing, the view is disabled).</summary>
    sealed class ScreenItem
    {
        public string Line, Text;
        public Action Tap;
        public bool Disabled;
        public Element Element;
    }

    sealed class TextScreen
    {
        static readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> realized = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        public readonly List<ScreenItem> Items = new List<ScreenItem>();
        public readonly Dictionary<string, Element> Names = new Dictionary<string, Element>(StringComparer.OrdinalIgnoreCase);
        /// <summary>How many items (title, toolbar, tabs) come before the first page's content.</summary>
        public int? Chrome;
        readonly Dictionary<Element, string> nameOf = new Dictionary<Element, string>();

        public TextScreen(Application app, string heading)
        {
            if (heading != null)
            {
                Add(heading, null, null);
                return;
            }
            var pages = FormsDevice.ShownPages(app);
            if (pages.Count == 0)
            {
                Add("(no page)", null, null);
                return;
            }
            var title = pages.Select(p => p.Title).LastOrDefault(t => !string.IsNullOrEmpty(t));
            Add("== " + title + " (" + pages.Last().GetType().Name + ") ==", null, null);
            var toolbar = pages.SelectMany(p => p.ToolbarItems).ToList();
            if (toolbar.Count > 0)
            {
                Add("toolbar: " + string.Join(" ", toolbar.Select(t => "[" + t.Text + "]")), null, null);
                foreach (var t in toolbar.Where(t => t.IsEnabled))
                    Add(null, t.Text, ((IMenuItemController)t).Activate);
            }
            foreach (var page in pages)
            {
                CollectNames(page);
                if (page is TabbedPage tabs)
                {
                    Add("tabs: " + string.Join(" ", tabs.Children.Select(c => c == tabs.CurrentPage ? "[*" + c.Title + "*]" : "[" + c.Title + "]")), null, null);
                    foreach (var c in tabs.Children)
                        Add(null, c.Title, () => tabs.CurrentPage = c);
                }
                else if (page is ContentPage content && content.Content != null)
                {
                    Chrome = Chrome ?? Items.Count;
                    Walk(content.Content, null);
                }
            }
        }

        void Add(string line, string text, Action tap, Element element = null) =>
            Items.Add(new ScreenItem { Line = line, Text = text ?? line, Tap = tap, Element = element });

        /// <summary>x:Names and the fields of classes built in code that hold views.</summary>
        void CollectNames(Element e)
        {
            for (var t = e.GetType(); t != null && !t.Assembly.GetName().Name.StartsWith("Xamarin.Forms"); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(Element).IsAssignableFrom(f.FieldType) && f.GetValue(e) is Element value && !nameOf.ContainsKey(value))
                    {
                        nameOf[value] = f.Name;
                        Names[f.Name] = value;
                    }
        }

        static Action OwnTap(Element e)
        {
            if (e is Button b)
                return ((IButtonController)b).SendClicked;
            if (e is ImageButton ib)
                return ((IButtonController)ib).SendClicked;
            var tap = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            return tap == null ? (Action)null : () => tap.SendTapped((View)e);
        }

        static string ImageName(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource f: return f.File;
                case UriImageSource u: return u.Uri?.ToString();
                case FontImageSource g: return "image " + g.Glyph;
                case StreamImageSource st: return Captured(st.Stream, 0) ?? "image";
                default: return "image";
            }
        }

        /// <summary>The resource name an ImageSource.FromResource stream delegate captured (in its closure, or its inner delegate's).</summary>
        static string Captured(Delegate d, int depth)
        {
            foreach (var f in d?.Target?.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? new FieldInfo[0])
                if (f.GetValue(d.Target) is string s || depth < 2 && f.GetValue(d.Target) is Delegate inner && (s = Captured(inner, depth + 1)) != null)
                    return s;
            return null;
        }

        string NameOr(Element e, string other) => nameOf.TryGetValue(e, out var name) ? name : other ?? e.GetType().Name;

        void Walk(Element e, Action inherited, bool marked = false)
        {
            if (e is VisualElement v && (!v.IsVisible || v.Opacity <= 0))
                return;
            if (!marked && e is VisualElement m && (m.InputTransparent || !m.IsEnabled))
            {
                var from = Items.Count;
                Walk(e, inherited, true);
                foreach (var item in Items.Skip(from))
                {
                    if (m.InputTransparent)
                        item.Tap = inherited; // touches pass through to what lies beneath
                    if (!m.IsEnabled && !item.Disabled)
                    {
                        item.Disabled = true;
                        if (item.Line != null)
                            item.Line += " (disabled)";
                    }
                }
                return;
            }
            CollectNames(e);
            var own = OwnTap(e);
            var tap = own ?? inherited;
            var native = e is VisualElement ve ? FormsDevice.NativeView(ve) : null;
            var nativeText = native?.GetType().GetProperty("Text")?.GetValue(native)?.ToString();
            switch (e)
            {
                case Label l:
                    var text = !string.IsNullOrEmpty(nativeText) ? nativeText
                        : l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text;
                    var spanTaps = l.FormattedText?.Spans.SelectMany(s => s.GestureRecognizers.OfType<TapGestureRecognizer>()).ToList();
                    if (!string.IsNullOrEmpty(text))
                        Add(text, null, tap ?? (spanTaps?.Count == 1 ? () => spanTaps[0].SendTapped(l) : (Action)null), l); // a tap on the text reaches its one link
                    // links a renderer put on its native text view (Linkify): tapping one opens its address
                    if (native?.GetType().GetProperty("Links")?.GetValue(native) is IEnumerable links)
                        foreach (dynamic link in links)
                        {
                            string url = link.Item2;
                            Add(null, (string)link.Item1, () => Phone.Show("opened " + url), l);
                        }
                    foreach (var span in l.FormattedText?.Spans ?? Enumerable.Empty<Span>())
                        foreach (var g in span.GestureRecognizers.OfType<TapGestureRecognizer>())
                            Add(null, span.Text, () => g.SendTapped(l), l);
                    return;
                case Button b:
                    // a button with neither text nor image shows as its colour (a colour swatch)
                    var face = b.Text ?? (b.ImageSource == null && b.BackgroundColor != Color.Default ? b.BackgroundColor.ToHex().Remove(1, 2).ToLowerInvariant() : ImageName(b.ImageSource));
                    Add("[" + face + "]", face, tap, b);
                    return;
                case ImageButton ib:
                    Add("[" + ImageName(ib.Source) + "]", null, tap, ib);
                    return;
                case Image img:
                    Add("<" + ImageName(img.Source) + ">" + (img.Opacity < 0.5 ? " (faded)" : ""), null, tap, img);
                    return;
                case Entry en:
                    Add(NameOr(en, en.Placeholder) + ": " + en.Text, null, tap, en);
                    return;
                case Editor ed:
                    Add(NameOr(ed, ed.Placeholder) + ": " + ed.Text, null, tap, ed);
                    return;
                case Switch sw:
                    Add(NameOr(sw, null) + ": " + (sw.IsToggled ? "on" : "off"), null, tap, sw);
                    return;
                case CheckBox cb:
                    Add(NameOr(cb, null) + ": " + (cb.IsChecked ? "on" : "off"), null, tap, cb);
                    return;
                case RadioButton rb:
                    Add("(" + (rb.IsChecked ? "*" : " ") + ") " + rb.Content, rb.Content?.ToString(), () => rb.IsChecked = true, rb);
                    return;
                case Picker pk:
                    Add(NameOr(pk, pk.Title) + ": " + (pk.SelectedIndex >= 0 && pk.SelectedIndex < pk.Items.Count ? pk.Items[pk.SelectedIndex] : ""), null, tap, pk);
                    return;
                case DatePicker dp:
                    Add(NameOr(dp, null) + ": " + dp.Date.ToString("yyyy-MM-dd"), null, tap, dp);
                    return;
                case TimePicker tp:
                    Add(NameOr(tp, null) + ": " + DateTime.Today.Add(tp.Time).ToString("HH:mm"), null, tap, tp);
                    return;
                case ActivityIndicator ai:
                    if (ai.IsRunning)
                        Add("(busy)", null, null, ai);
                    return;
                case WebView web:
                    var html = (web.Source as HtmlWebViewSource)?.Html;
                    Add("web: " + (html != null ? WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), @"\s+", " ")).Trim() : (web.Source as UrlWebViewSource)?.Url), null, tap, web);
                    return;
                case ListView lv:
                    ListRows(lv, tap);
                    return;
                case ItemsView iv:
                    ItemsRows(iv, tap);
                    return;
            }
            if (native?.GetType().GetProperty("ShowsAd")?.GetValue(native) is bool ad) // an ad view: the ad, or the blank it leaves
                Add(ad ? "(ad banner)" : "(ad banner: no ad)", null, tap, e);
            var start = Items.Count;
            IEnumerable<Element> children = e.LogicalChildren;
            if (e is Grid)
                children = children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c)).ToList();
            var ownTaps = children.Count() > 3 ? new List<Action>() : children.OfType<View>()
                .Where(c => c.GestureRecognizers.OfType<TapGestureRecognizer>().Any()).Select(OwnTap).ToList();
            foreach (var child in children)
                Walk(child, tap);
            if (tap == null && ownTaps.Count > 0)
                foreach (var item in Items.Skip(start).Where(i => i.Tap == null && i.Line != null))
                    item.Tap = ownTaps[0];
            var shown = Items.Skip(start).Where(i => i.Line != null).Select(i => i.Text).ToList();
            if (own != null && shown.Count == 0 && e is VisualElement swatch && swatch.BackgroundColor != Color.Default)
            {
                // a tappable colour swatch: shown and tapped by its colour
                var c = swatch.BackgroundColor;
                var hex = string.Format("#{0:x2}{1:x2}{2:x2}", (int)Math.Round(c.R * 255), (int)Math.Round(c.G * 255), (int)Math.Round(c.B * 255));
                Add("<" + hex + ">", hex, own, e);
            }
            else if (own != null)
                Add(null, string.Join(" ", shown), own, e);
        }

        /// <summary>A cell or item view as one printed line "- a | b", its parts still tappable.</summary>
        void Row(object cell, Action tap, string mark)
        {
            var start = Items.Count;
            switch (cell)
            {
                case ViewCell vc when vc.View != null: Walk(vc.View, tap); break;
                case TextCell tc: Add(string.Join(" | ", new[] { tc.Text, tc.Detail }.Where(t => !string.IsNullOrEmpty(t))), null, tap); break;
                case SwitchCell sc: Add(sc.Text + ": " + (sc.On ? "on" : "off"), null, tap); break;
                case View view: Walk(view, tap); break;
                case Cell _: break;
                default: Add(cell?.ToString(), null, tap); break;
            }
            var parts = Items.Skip(start).Where(i => i.Line != null).ToList();
            parts.ForEach(i => i.Line = null);
            if (parts.Count > 0 || tap != null)
                Add(mark + string.Join(" | ", parts.Select(i => i.Text)), null, tap);
        }

        void ListRows(ListView lv, Action inherited)
        {
            var items = ((ITemplatedItemsView<Cell>)lv).TemplatedItems;
            if (!lv.IsGroupingEnabled)
            {
                for (var i = 0; i < items.Count; i++)
                {
                    var cell = items[i];
                    var index = i;
                    Row(cell, () => lv.NotifyRowTapped(index, cell), "- ");
                }
                return;
            }
            for (var g = 0; g < items.Count; g++)
            {
                var group = items.GetGroup(g);
                Row(group.HeaderContent, inherited, "## ");
                for (var i = 0; i < group.Count; i++)
                {
                    var cell = group[i];
                    int gi = g, index = i;
                    Row(cell, () => lv.NotifyRowTapped(gi, index, cell), "- ");
                }
            }
        }

        void ItemsRows(ItemsView iv, Action inherited)
        {
            var views = realized.GetOrCreateValue(iv);
            Action Select(object item) => iv is SelectableItemsView s && s.SelectionMode != SelectionMode.None ? () => s.SelectedItem = item : inherited;
            void Show(object item, DataTemplate template, string mark, Action tap)
            {
                if (template == null)
                {
                    Add(mark + item, null, tap);
                    return;
                }
                if (!views.TryGetValue(item, out var view))
                {
                    view = template.SelectDataTemplate(item, iv).CreateContent() as View;
                    view.BindingContext = item;
                    view.Parent = iv;
                    views[item] = view;
                }
                Row(view, tap, mark);
            }
            var grouped = iv is GroupableItemsView gv && gv.IsGrouped;
            foreach (var item in iv.ItemsSource ?? new object[0])
            {
                if (!grouped)
                {
                    Show(item, iv.ItemTemplate, "- ", Select(item));
                    continue;
                }
                Show(item, ((GroupableItemsView)iv).GroupHeaderTemplate, "## ", inherited);
                foreach (var inner in (IEnumerable)item)
                    Show(inner, iv.ItemTemplate, "- ", Select(inner));
            }
        }

        /// <summary>The parts of the first list row whose line holds the text, or the spans of the first label that does.</summary>
        public List<ScreenItem> Parts(string text)
        {
            var at = Items.FindIndex(i => i.Line != null && i.Line.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
            if (at < 1)
                return new List<ScreenItem>();
            if (!Items[at].Line.StartsWith("- ") && !Items[at].Line.StartsWith("## "))
                return Items.Skip(at + 1).TakeWhile(i => i.Line == null).ToList();
            var start = Items.FindLastIndex(at - 1, i => i.Line != null) + 1;
            return Items.GetRange(start, at - start);
        }

        public override string ToString() => string.Join(Environment.NewLine, Items.Where(i => i.Line != null).Select(i => i.Line));
    }
}
