/*
 * Turns Markdown-style [text](link) markup in RawText into plain display text plus a list of link
 * records. Each record holds the visible text, the target, and where that text starts in the
 * result. GetText does the work on demand; the label itself only stores RawText.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace AlraFen.CustomControls
{
    public class HyperlinkLabel : Label
    {
        public static readonly BindableProperty RawTextProperty = BindableProperty.Create("RawText", typeof(string), typeof(HyperlinkLabel));

        public string RawText
        {
            get => (string)GetValue(RawTextProperty);
            set => SetValue(RawTextProperty, value);
        }

        public string GetText(out List<HyperlinkLabelLink> links)
        {
            links = new List<HyperlinkLabelLink>();

            // Null text gives a null result, but the out list is still a new empty list, never
            // null.
            if (RawText == null)
            {
                return null;
            }

            // Group 1 takes everything up to the first ']', and group 2 takes the target up to
            // whitespace, '^' or ')'; e.g. "see [site](x.com) now" gives "site" and "x.com".
            var mdLinkPattern = @"\[([^]]*)\]\(([^\s^\)]*)\)"; // https://regex101.com/r/eA6mB4/4

            var rx = new Regex(mdLinkPattern, RegexOptions.IgnoreCase);

            var matches = rx.Matches(RawText);

            var textToDisplay = RawText;

            for (var i = 0; i < matches.Count; i++)
            {
                var groups = matches[i].Groups;

                var found = groups[0].Value;
                var text = groups[1].Value;
                var link = groups[2].Value;

                // Searches the text already rewritten, so Start is an index into the display text,
                // not RawText; e.g. "a [b](c) d" becomes "a b d" with Start 2, and each repeat of
                // the same markup replaces the next remaining copy.
                var start = textToDisplay.IndexOf(found);

                if (start > -1)
                {
                    textToDisplay = textToDisplay.Substring(0, start) + text + textToDisplay.Substring(start + found.Length);
                    links.Add(new HyperlinkLabelLink(text, link, start));
                }
            }

            return textToDisplay;
        }
    }

    public class HyperlinkLabelLink
    {
        internal HyperlinkLabelLink(string text, string link, int start)
        {
            Text = text;
            Link = link;
            Start = start;
        }

        public string Text { get; }

        public string Link { get; }

        public int Start { get; }
    }
}
