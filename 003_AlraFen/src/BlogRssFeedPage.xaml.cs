/*
 * Loads the blog feed from Services.RssService, turns each post into a BlogRssFeedModel and binds
 * the list to RssCollectionView every time the page appears. When the page is opened with a
 * notification title, it puts MainPageNew below itself and opens the matching post in the browser
 * instead of filling the list. A null feed or any exception shows a single "No Connection!"
 * placeholder instead. The titles shown on one load are saved in
 * Services.RssService.ViewedBlogTitles, which sets the NewPost flag on the next load.
 */
using AlraFen.Interfaces;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Toolkit.Parsers.Rss;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlogRssFeedPage : ContentPage
    {
        /// <summary>
        /// Title of the post a notification pointed at; empty means a normal open. It is cleared
        /// once the matching post is opened, so the next OnAppearing shows the list.
        /// </summary>
        string _cameFromNotificationTitle;

        #region BlogRssFeedPage
        public BlogRssFeedPage(string cameFromNotificationTitle = "")
        {
            InitializeComponent();

            _cameFromNotificationTitle = cameFromNotificationTitle;
        }
        #endregion

        #region OnAppearing
        protected async override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // Places MainPageNew under the first page on the stack, so going back from a page
                // opened by a notification lands there.
                if (!string.IsNullOrWhiteSpace(_cameFromNotificationTitle) && Navigation.NavigationStack.FirstOrDefault() != null)
                {
                    Navigation.InsertPageBefore(new MainPageNew(), Navigation.NavigationStack.First());
                }

                // Pixel width turned into device-independent units, e.g. 1080 / 2.625 = 411.43,
                // which Convert.ToInt32 rounds to 411. Each post image is given this width.
                int screenWidthInDip = Convert.ToInt32((DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density));

                var blogPost = new List<BlogRssFeedModel>();

                var feed = await Services.RssService.GetParsedBlogFeed();

                if (feed == null)
                {
                    DisplayNoConnection();
                    return;
                }
                else
                {
                    var blogRssFeedPostTitle = new List<string>();

                    foreach (var post in feed)
                    {
                        // NewPost is true only if the title was not in the last saved title list
                        // and the post is under four months old.
                        blogPost.Add(new BlogRssFeedModel()
                        {
                            Author = post.Author,
                            Categories = post.Categories,
                            Content = post.Content,
                            ExtraImageUrl = post.ExtraImageUrl,
                            FeedUrl = post.FeedUrl,
                            ImageUrl = post.ImageUrl,
                            InternalID = post.InternalID,
                            MediaUrl = post.MediaUrl,
                            NewPost = !Services.RssService.ViewedBlogTitles.Contains(post.Title) && post.PublishDate > DateTime.Now.AddMonths(-4),
                            PublishDate = post.PublishDate,
                            Title = post.Title,
                            Summary = post.Summary,
                            PostImageWidth = screenWidthInDip,
                            PostImageSource = new UriImageSource()
                            {
                                Uri = new Uri(post.ImageUrl != null ? post.ImageUrl : "https://images.example/default-blog-post.jpg"),
                                CachingEnabled = true,
                                CacheValidity = new TimeSpan(5, 0, 0, 0),
                            },
                            ShareRequest = new ShareTextRequest()
                            {
                                Title = post.Title,
                                Uri = post.FeedUrl,
                                Subject = post.Title
                            }
                        });

                        // Trimmed titles gathered here replace ViewedBlogTitles below, so every
                        // post listed now counts as seen on the next load.
                        blogRssFeedPostTitle.Add(post.Title.Trim());
                    }

                    if (!string.IsNullOrWhiteSpace(_cameFromNotificationTitle))
                    {
                        // Both sides are trimmed, so extra spaces around a title still match.
                        var selectedBlogModel = blogPost.FirstOrDefault(f => f.Title.Trim() == _cameFromNotificationTitle.Trim());

                        if (selectedBlogModel != null)
                        {
                            // Not awaited. Returning here leaves ItemsSource and ViewedBlogTitles
                            // unchanged for this appearance.
                            Launcher.OpenAsync(new Uri(selectedBlogModel.FeedUrl));

                            _cameFromNotificationTitle = "";
                            return;
                        }
                    }

                    Services.RssService.ViewedBlogTitles = blogRssFeedPostTitle;
                }

                RssCollectionView.ItemsSource = blogPost;
            }
            catch (Exception)
            {
                DisplayNoConnection();
            }
        }

        /// <summary>
        /// Replaces the list with one placeholder item whose ShowPostInfo is false, so only its
        /// title is shown.
        /// </summary>
        public void DisplayNoConnection()
        {
            var blogPost = new List<BlogRssFeedModel>()
            {
                new BlogRssFeedModel()
                {
                    Title = "No Connection!",
                    ShowPostInfo = false,
                }
            };

            RssCollectionView.ItemsSource = blogPost;
        }

        /// <summary>
        /// Since we have to re-constract the imaage from Wix, the height image that they passback doesn't
        /// fit the image all the way, so we need to scale the height as we resize the width of the image
        /// to make sure it doesn't stretch out
        /// </summary>
        public int GetNewHeight(string url, float newWidth)
        {
            if (!string.IsNullOrWhiteSpace(url))
            {
                // Takes the second-to-last path segment, whose comma-separated tokens hold "w_"
                // and "h_" sizes. A URL without both tokens throws.
                var urlSplitA = url.Split('/');
                var urlSplitB = urlSplitA[urlSplitA.Length - 2].Split(',');

                // Both sizes are divided by 2.625. For example, "w_1050,h_525" gives oldW 400 and
                // oldH 200; with newWidth 300 the scale is 1.333 and the result is 150.
                var oldW = Convert.ToDouble(urlSplitB.Where(w => w.Contains("w_"))
                    .FirstOrDefault().Replace("w_", "")) / 2.625;
                var oldH = Convert.ToDouble(urlSplitB.Where(w => w.Contains("h_"))
                    .FirstOrDefault().Replace("h_", "")) / 2.625;

                var scale = oldW / newWidth;

                return Convert.ToInt32(oldH / scale);
            }
            else
            {
                // With no URL, the height equals the width.
                return Convert.ToInt32(newWidth);
            }
        }
        #endregion

        void BlogPost_Tapped(object sender, EventArgs e)
        {
            // The tap parameter must be a URL string. It is opened without awaiting, so errors
            // from the launch are not caught here.
            Launcher.OpenAsync(new Uri(((TappedEventArgs)e).Parameter.ToString()));
        }

        private async void SharePost_Tapped(object sender, EventArgs e)
        {
            // The button's CommandParameter carries the ShareTextRequest built for its post.
            var shareRequest = (ShareTextRequest)(sender as ImageButton).CommandParameter;

            try
            {
                // The analytics event is sent only if the platform share returns without an
                // exception. Failures go to Crashes and are not shown to the user.
                await DependencyService.Get<IXamarinEssentialsShare>().ShareBlogPost(shareRequest);
                var parameters = new Dictionary<string, string> { { "Title", shareRequest.Title } };
                Analytics.TrackEvent("Blog Post Shared", parameters);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        private void myBackButton_Clicked(object sender, EventArgs e)
        {
            // Runs on the main thread. The result of base.OnBackButtonPressed is ignored, and
            // PopAsync is what leaves the page.
            Device.BeginInvokeOnMainThread(async () =>
            {
                base.OnBackButtonPressed();

                await Navigation.PopAsync();
            });
        }
    }
}
