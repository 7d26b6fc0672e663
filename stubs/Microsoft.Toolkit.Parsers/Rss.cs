// Stand-in for Microsoft.Toolkit.Parsers.Rss (RssSchema, RssParser): the feed (RSS 2.0 or Atom) is read
// by System.ServiceModel.Syndication; this maps its items to RssSchema.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel.Syndication;
using System.Text.RegularExpressions;
using System.Xml;

namespace Microsoft.Toolkit.Parsers.Rss
{
    public class RssSchema
    {
        public string InternalID { get; set; }
        public string Title { get; set; }
        public string Summary { get; set; }
        public string Content { get; set; }
        public string ImageUrl { get; set; }
        public string ExtraImageUrl { get; set; }
        public string MediaUrl { get; set; }
        public string FeedUrl { get; set; }
        public string Author { get; set; }
        public DateTime PublishDate { get; set; }
        public IEnumerable<string> Categories { get; set; }
    }

    public class RssParser
    {
        const string Media = "http://search.yahoo.com/mrss/";

        public IEnumerable<RssSchema> Parse(string data)
        {
            if (string.IsNullOrWhiteSpace(data)) return null;
            SyndicationFeed feed;
            using (var reader = XmlReader.Create(new StringReader(data), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                feed = SyndicationFeed.Load(reader);
            return feed.Items.Select(ToSchema).ToList();
        }

        static RssSchema ToSchema(SyndicationItem item)
        {
            string summary = item.Summary?.Text;
            string content = Extension(item, "encoded", "http://purl.org/rss/1.0/modules/content/")
                ?? (item.Content as TextSyndicationContent)?.Text ?? summary;
            var media = item.ElementExtensions.Where(e => e.OuterNamespace == Media && (e.OuterName == "thumbnail" || e.OuterName == "content"))
                .Select(e => e.GetReader().GetAttribute("url"));
            var enclosures = item.Links.Where(l => l.RelationshipType == "enclosure");
            var images = media.Concat(enclosures.Where(l => l.MediaType?.StartsWith("image") == true).Select(l => l.Uri.ToString()))
                .Concat(Regex.Matches(content ?? "", "<img[^>]+src\\s*=\\s*[\"']([^\"']+)", RegexOptions.IgnoreCase).Cast<Match>().Select(m => m.Groups[1].Value))
                .Where(u => !string.IsNullOrEmpty(u)).Distinct().ToList();
            return new RssSchema
            {
                InternalID = item.Id,
                Title = item.Title?.Text?.Trim(),
                Summary = summary == null ? null : WebUtility.HtmlDecode(Regex.Replace(summary, "<[^>]+>", "")).Trim(),
                Content = content,
                ImageUrl = images.FirstOrDefault(),
                ExtraImageUrl = images.Skip(1).FirstOrDefault(),
                MediaUrl = media.FirstOrDefault() ?? enclosures.FirstOrDefault()?.Uri.ToString(),
                FeedUrl = item.Links.FirstOrDefault(l => l.RelationshipType == null || l.RelationshipType == "alternate")?.Uri.ToString(),
                Author = Extension(item, "creator", "http://purl.org/dc/elements/1.1/")
                    ?? item.Authors.Select(a => a.Name ?? a.Email).FirstOrDefault(),
                PublishDate = (item.PublishDate != DateTimeOffset.MinValue ? item.PublishDate : item.LastUpdatedTime).DateTime,
                Categories = item.Categories.Select(c => c.Name).ToList(),
            };
        }

        static string Extension(SyndicationItem item, string name, string ns) =>
            item.ElementExtensions.Where(e => e.OuterName == name && e.OuterNamespace == ns)
                .Select(e => e.GetReader().ReadElementContentAsString()).FirstOrDefault();
    }
}
