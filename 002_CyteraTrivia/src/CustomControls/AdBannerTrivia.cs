/*
 * Xamarin.Forms view that carries a banner Size choice, which defaults to Standardbanner, and
 * starts with the accent color as its background.
 */
using Xamarin.Forms;

namespace CyteraTrivia.CustomControls
{
    public class AdBannerTrivia : View
    {
        public enum Sizes
        {
            Standardbanner,
            LargeBanner,
            MediumRectangle,
            FullBanner,
            Leaderboard,
            SmartBannerPortrait
        }

        public Sizes Size { get; set; } 

        public AdBannerTrivia()
        {
            BackgroundColor = Color.Accent;
        }

    }
}
