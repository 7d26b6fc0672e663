using AlraFen.Models;
using Microsoft.Toolkit.Parsers.Rss;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace AlraFen.Services
{
    /// <summary>
    /// The blog's feed, read from AppSettings.BlogFeedUrl, and the titles of the posts already viewed.
    /// </summary>
    public static class RssService
    {
        static readonly HttpClient client = new HttpClient();

        public static List<string> ViewedBlogTitles
        {
            get
            {
                var data = AppSettingsService.GetString(nameof(ViewedBlogTitles));
                return string.IsNullOrWhiteSpace(data) ? new List<string>() : JsonConvert.DeserializeObject<List<string>>(data);
            }
            set => AppSettingsService.SetString(nameof(ViewedBlogTitles), JsonConvert.SerializeObject(value));
        }

        /// <summary>
        /// Null when the feed can't be downloaded or parsed.
        /// </summary>
        public static async Task<IEnumerable<RssSchema>> GetParsedBlogFeed()
        {
            try
            {
                var xml = await client.GetStringAsync(AppSettings.BlogFeedUrl);
                return new RssParser().Parse(xml);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The posts not yet viewed and under four months old, as BlogRssFeedPage marks them; null without a feed.
        /// </summary>
        public static async Task<IEnumerable<RssSchema>> GetNewPosts()
        {
            var feed = await GetParsedBlogFeed();
            var viewed = ViewedBlogTitles;
            return feed?.Where(p => !viewed.Contains(p.Title) && p.PublishDate > DateTime.Now.AddMonths(-4)).ToList();
        }

        /// <summary>
        /// Null when the image can't be downloaded.
        /// </summary>
        public static async Task<byte[]> DownloadImageAsync(string url)
        {
            try
            {
                return await client.GetByteArrayAsync(url);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
