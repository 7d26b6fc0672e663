/*
 * Extends a parsed RSS item with values a blog list can bind to: a formatted publish date, a
 * shortened summary, and image, share and flag properties that callers set. Both display strings
 * are rebuilt on every read from the base item's fields.
 */
using AlraFen.ExtentionMethods;
using Microsoft.AppCenter.Analytics;
using Microsoft.Toolkit.Parsers.Rss;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlraFen
{
    public class BlogRssFeedModel : RssSchema
    {
        public string DisplayPublishDate
        {
            get
            {
                string displayPublishDate = string.Empty;
                // The default DateTime value counts as no date and yields an empty string.
                if (base.PublishDate != DateTime.MinValue)
                {
                    string pubMonth = base.PublishDate.ToString("MMM");
                    string pubDay = base.PublishDate.Day.DisplayWithSuffix();
                    string pubYear = base.PublishDate.Year.ToString();
                    // The month abbreviation follows the current culture, and the day text comes
                    // from DisplayWithSuffix.
                    displayPublishDate = string.Format("{0} {1}, {2}", pubMonth, pubDay, pubYear);
                }

                return displayPublishDate;
            }
        }
        public string DisplaySummary
        {
            get
            {
                string displaySummary = string.Empty;
                try
                {
                    if (!string.IsNullOrWhiteSpace(base.Summary))
                    {
                        // A 400-character summary is cut to its first 150 characters, which may
                        // split a word.
                        displaySummary = base.Summary.Length <= 150 ? base.Summary : base.Summary.Substring(0, 150);
                        // Whitespace-only text yields an empty string. Any other text, even a
                        // short one, gets "...Read More" appended.
                        displaySummary = string.IsNullOrWhiteSpace(displaySummary) ? "" : string.Format("{0}{1}", displaySummary, "...Read More");
                    }
                }
                catch (Exception ex)
                {
                    Dictionary<string, string> dicLogException = new Dictionary<string, string>();
                    dicLogException.Add("Exception", ex.ToString());
                    // The exception text goes to App Center, and the getter still returns whatever
                    // was built so far.
                    Analytics.TrackEvent("BOOOOOM   Blog Post DisplaySummary", dicLogException);
                }

                return displaySummary;
            }
        }
        public UriImageSource PostImageSource { get; set; }
        public int PostImageWidth { get; set; }
        public int PostImageHeight { get; set; }
        public ShareTextRequest ShareRequest { get; set; }
        public bool NewPost { get; set; }
        public bool ShowPostInfo { get; set; } = true;
    }
}
