/*
 * Tests the app's news page, main-screen news badge and blog notifications against a feed served
 * over loopback HTTP. BlogServer builds an RSS document of three posts and one picture in memory
 * and answers each request path from that map. Each test starts a server, points the app's feed
 * setting at its Url through StartWithFeed, then drives the device with TestPhone commands and
 * checks the screen text each command returns. StartWithFeed has to write the setting after the
 * fresh device folder is made and before the app starts. Disposing the server closes its listener.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using AlraFen.Models;
using StandIn;
using Xunit;

namespace AlraFen.Tests
{
    public class BlogTests
    {
        /// <summary>The blog on loopback: a feed of three posts (two recent, one old) and the first post's picture.</summary>
        sealed class BlogServer : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            /// <summary>
            /// Response bodies keyed by request path without its leading slash, "feed" and
            /// "hours.png"; any other path, such as the posts' own links or the other thumbnails,
            /// gets a 404.
            /// </summary>
            readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
            /// <summary>
            /// Fixed at construction from a port FreePort found free; every expected link in the
            /// tests is built from this value plus a post's path, such as Url + "hours".
            /// </summary>
            public readonly string Url = "http://127.0.0.1:" + FreePort() + "/";

            public BlogServer()
            {
                // Format slots: {0} title, {1} the server Url, {2} the post's path, {3}
                // description, {4:R} the publish date in RFC 1123 form; link and thumbnail both
                // come from {1}{2}, so the "hours" post's picture is Url + "hours.png".
                var item = "<item><title>\n      {0}\n    </title><link>{1}{2}</link><description>{3}</description><pubDate>{4:R}</pubDate><media:thumbnail url=\"{1}{2}.png\"/></item>"; // each title on its own indented line, as feeds often write it
                // Posts in feed order: dated Recent, eight days before Recent, and a fixed day in
                // 2024; the tests expect the first two marked New! and the last not.
                files["feed"] = Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><rss version=\"2.0\" xmlns:media=\"http://search.yahoo.com/mrss/\"><channel><title>Blog</title><link>" + Url + "</link><description>News</description>"
                    + string.Format(CultureInfo.InvariantCulture, item, "Fresh Park Hours", Url, "hours", "Longer hours this summer.", Recent)
                    + string.Format(CultureInfo.InvariantCulture, item, "New Ride Opens", Url, "ride", "A new ride opens soon.", Recent.AddDays(-8))
                    + string.Format(CultureInfo.InvariantCulture, item, "Old Tips", Url, "tips", "Tips from long ago.", new DateTime(2024, 6, 1, 12, 0, 0))
                    + "</channel></rss>");
                // Bytes served as the first post's thumbnail; the other two thumbnails have no
                // body here.
                files["hours.png"] = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
                listener.Prefixes.Add(Url);
                listener.Start();
                // Serves requests one at a time on a background task; the constructor returns
                // without waiting for it.
                Task.Run(async () =>
                {
                    while (listener.IsListening)
                    {
                        var context = await listener.GetContextAsync();
                        // A request for "/feed" becomes "feed" after the trim, matching its key.
                        if (files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out var body))
                            context.Response.OutputStream.Write(body, 0, body.Length);
                        else
                            context.Response.StatusCode = 404;
                        // Closing the response sends it, with either the body or the 404 status.
                        context.Response.Close();
                    }
                });
            }

            /// <summary>
            /// Noon two days before today's UTC date, recomputed on each read: run on the 20th it
            /// gives the 18th at 12:00, and the second post is dated the 10th.
            /// </summary>
            public static DateTime Recent => DateTime.UtcNow.Date.AddDays(-2).AddHours(12);

            /// <summary>
            /// Binds port 0 so the system picks a free loopback port, reads which one it gave, then
            /// releases it so the server can bind it; the no-connection test uses it for a port
            /// with nothing listening.
            /// </summary>
            public static int FreePort()
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                return port;
            }

            /// <summary>
            /// Closing the listener ends the serving loop.
            /// </summary>
            public void Dispose() => listener.Close();
        }

        /// <summary>A fresh device whose blog setting points at feedUrl, then the app's start.</summary>
        static string StartWithFeed(string feedUrl)
        {
            // The fresh folder comes first because UseFreshFolder resets the feed setting; set
            // before it, feedUrl would be overwritten.
            TestPhone.UseFreshFolder();
            AppSettings.BlogFeedUrl = feedUrl;
            return DeviceProgram.Start();
        }

        [Fact]
        public void TheNewsPageListsThePostsMarkingTheRecentOnesNew()
        {
            using (var blog = new BlogServer())
            {
                StartWithFeed(blog.Url + "feed");
                var lines = TestPhone.Do("tap Cytera News").Split(Environment.NewLine);
                var day = BlogServer.Recent;
                // The recent post's row: its thumbnail link, New!, title, then a short month with
                // the unpadded day, e.g. "Jun 8" for a Recent of 8 June.
                Assert.Contains($"- <{blog.Url}hours.png> | New! | Fresh Park Hours | {day:MMM} {day.Day}", lines.Single(l => l.Contains("Fresh Park Hours")));
                // The description is followed by "...." and Read More.
                Assert.Contains("| Longer hours this summer....Read More", lines.Single(l => l.Contains("Fresh Park Hours")));
                Assert.Contains("| New! | New Ride Opens |", lines.Single(l => l.Contains("New Ride Opens")));
                // The old post has no New! and shows its date with an ordinal day and the year,
                // "Jun 1st, 2024", then the share icon and description.
                Assert.Equal($"- <{blog.Url}tips.png> | Old Tips | Jun 1st, 2024 | [ShareSquare.png] | Tips from long ago....Read More", lines.Single(l => l.Contains("Old Tips")));
            }
        }

        [Fact]
        public void TappingAPostOpensItSharingSharesItAndTheNextVisitShowsNothingNew()
        {
            using (var blog = new BlogServer())
            {
                StartWithFeed(blog.Url + "feed");
                TestPhone.Do("tap Cytera News");
                // Tapping a post opens its link.
                Assert.Contains("opened: " + blog.Url + "hours", TestPhone.Do("tap Fresh Park Hours"));
                // The share sheet gets the title, then the title followed by the link.
                Assert.Contains("share sheet \"Fresh Park Hours\": Fresh Park Hours " + blog.Url + "hours", TestPhone.Do("tap ShareSquare.png"));
                TestPhone.Do("back");
                var again = TestPhone.Do("tap Cytera News");
                Assert.Contains("Fresh Park Hours", again);
                // Back and in again: the posts stay listed, but none of them, not only the opened
                // one, still carries New!.
                Assert.DoesNotContain("New!", again);
            }
        }

        [Fact]
        public void WithoutAFeedTheNewsPageSaysNoConnection()
        {
            // A port just found free has nothing listening, so the feed request fails.
            StartWithFeed("http://127.0.0.1:" + BlogServer.FreePort() + "/feed");
            var screen = TestPhone.Do("tap Cytera News");
            Assert.Contains("- No Connection!", screen);
            // With no post rows there are no share icons.
            Assert.DoesNotContain("ShareSquare", screen);
        }

        [Fact]
        public void TheMainScreenNewsBadgeCountsTheNewPosts()
        {
            // The start screen from StartWithFeed shows the badge count 2, for the two recent
            // posts, on the line above the news entry.
            using (var blog = new BlogServer())
                Assert.Contains("2" + Environment.NewLine + "Cytera News", StartWithFeed(blog.Url + "feed"));
        }

        [Fact]
        public void TheBlogAlarmsPostANewPostWithItsPictureAndTappingItOpensTheNewsPage()
        {
            using (var blog = new BlogServer())
            {
                StartWithFeed(blog.Url + "feed");
                // Answers the first-run questions: a trip 60 days out and YES to the hotel
                // question.
                TestPhone.Do("date popDatePicker " + DateTime.Today.AddDays(60).ToString("yyyy-MM-dd"));
                TestPhone.Do("tap YES");
                TestPhone.Do("tap Done");
                AppSettings.AppDownloadDate = DateTime.Now.AddMonths(-1); // installed before the posts came out
                AppSettings.NoNotifyStart = TimeSpan.Zero; // quiet hours: the first minute of the day only
                AppSettings.NoNotifyFinish = TimeSpan.FromMinutes(1);

                // The pattern's [-0-9]+ takes the alarm's date; the time and daily repeat are
                // checked exactly.
                Assert.Matches("AlarmCreateBlogNotificationsReceiver at [-0-9]+ 15:00 every 1 d", TestPhone.Do("alarms"));
                // the 15:00 alarm stores the new posts; the half-hourly one posts one a time, after 15:00 the app's release news first
                var posted = "";
                // Fires due alarms up to 12 times, stopping as soon as both recent posts show in
                // the notification list.
                for (var i = 0; i < 12 && !(posted.Contains("Fresh Park Hours") && posted.Contains("New Ride Opens")); i++)
                {
                    TestPhone.Do("fire");
                    posted = TestPhone.Do("notifications");
                }
                // Notification lines are numbered as "N. ...", so Split('.')[0] gives the number
                // the "open" command takes.
                var ride = posted.Split(Environment.NewLine).Single(l => l.Contains("New Ride Opens"));
                Assert.Contains("opened: " + blog.Url + "ride", TestPhone.Do("open " + ride.Split('.')[0])); // each post's tap opens that post
                var note = posted.Split(Environment.NewLine).Single(l => l.Contains("Fresh Park Hours"));
                // The post whose picture is served gets "(picture)"; its description is followed
                // by "....Tap To Read More".
                Assert.EndsWith(". Fresh Park Hours: Longer hours this summer....Tap To Read More (picture) [More Info]", note);
                var opened = TestPhone.Do("open " + note.Split('.')[0]);
                // Opening this notification shows the news page and opens the post itself.
                Assert.Contains("== Cytera News (BlogRssFeedPage) ==", opened);
                Assert.Contains("opened: " + blog.Url + "hours", opened);
            }
        }
    }
}
