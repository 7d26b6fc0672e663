using Xamarin.Forms;
using AlraFen.Models;

namespace AlraFen.CustomControls
{
    /// <summary>
    /// Placeholder view for a banner ad. It is hidden whenever the full app is owned.
    /// </summary>
    public class AdBanner : View
    {
        /// <summary>
        /// The chosen size is only stored here; this class does not change its layout based on it.
        /// </summary>
        public Sizes Size { get; set; }

        /// <summary>
        /// Banner sizes in density-independent pixels. Each value's summary gives its dimensions.
        /// </summary>
        public enum Sizes
        {
            /// <summary>
            /// Standard Banner (320x50 (320x60 on iPad)) Banners have a fixed size of 320×50 (320×60 on iPad) density-independent pixels, which is suited for last on small devices.
            /// </summary>
            Standardbanner,

            /// <summary>
            /// Large Banner (320x100 (320x90 on iPad)) Large banners have a fixed height of 100 density-independent pixels (90 on iPad), and a fixed width of 320 density-independent pixels.
            /// </summary>
            LargeBanner,

            /// <summary>
            /// Medium Rectangle (300x250) Medium rectangle ad units provide for the most space you can get in a traditional ad unit. The 300x250 size provides for more real estate and better performance than the 320x50 banner size.
            /// </summary>
            MediumRectangle,

            /// <summary>
            /// Full Banner (468x60) full banner ad unit provide a similar size ad unit like the medium rectangle.
            /// </summary>
            FullBanner,

            /// <summary>
            /// Leaderboard (728x90) leaderboard ad unit provide a similar size ad unit like the medium rectangle but a little larger.
            /// </summary>
            Leaderboard,

            /// <summary>
            /// Adaptive Banner (320-728x (32 | 50 | 60 | 90)) Adaptive banners have an optimal height ratio computed for each device and orientation combination, instead of using predefined heights.
            /// </summary>
            SmartBannerPortrait
        }

        public AdBanner()
        {
            // The accent background makes the placeholder area visible.
            BackgroundColor = Color.Accent;
            // Visibility is read once at construction, so it does not update if a purchase happens
            // while the view exists.
            IsVisible = !AppSettings.FullApp;
        }
    }
}
