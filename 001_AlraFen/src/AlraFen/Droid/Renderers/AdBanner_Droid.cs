/*
 * Renders the shared AdBanner control on Android as a Google Mobile Ads AdView and falls back
 * through a chain of ad units when a load fails. OnElementChanged starts the chain at the high
 * tier. InitializeBannerAd builds a fresh AdView, sizes it from the element, and then runs either
 * the test loader or one of three tier loaders. MyAdListener passes load results back to the
 * renderer. Two flags shared across these calls decide whether a failure moves on to the medium
 * tier, then to the all tier, or stops.
 */
using System;
using System.Diagnostics;
using Android.Gms.Ads;
using AlraFen.CustomControls;
using AlraFen.Droid.Renderers;
using Xamarin.Forms.Platform.Android;
using AlraFen.Enums;
using Android.Provider;
using Plugin.CurrentActivity;
using Android.Gms.Ads;
using AlraFen.Models;
using Android.Gms.Ads;

using Android.Media;
using Android.Net;

[assembly: Xamarin.Forms.ExportRenderer(typeof(AdBanner), typeof(AdBanner_Droid))]
namespace AlraFen.Droid.Renderers
{
    public class AdBanner_Droid : ViewRenderer
    {
        /// <summary>
        /// Replaced on every InitializeBannerAd call, so each retry loads into a new AdView that
        /// becomes the native control.
        /// </summary>
        AdView adView;
        /// <summary>
        /// Set once the medium or all tier has been requested. OnBannerAdFailedToLoad reads these
        /// flags to choose the next tier, and OnBannerAdLoaded clears them.
        /// </summary>
        bool triedMediumAds;
        bool triedAllAds;

        public AdBanner_Droid(Android.Content.Context _context) : base(_context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);

            // Loading starts only on the first attach, and only if the element is visible at that
            // moment; this method does nothing for an element that is hidden then.
            if (e.OldElement == null)
            {
                if (e.NewElement.IsVisible)
                {
                    triedMediumAds = false;
                    triedAllAds = false;
                    this.InitializeBannerAd(AdPayTypeEnum.High);
                }
            }
        }

        private void InitializeBannerAd(AdPayTypeEnum adPayType)
        {
            adView = new AdView(this.Context);
            adView.AdListener = new MyAdListener(this); AdBanner element = this.Element as AdBanner;

            // Any Sizes value not listed here gets the standard banner size, the same as
            // Standardbanner.
            switch (element.Size)
            {
                case AdBanner.Sizes.Standardbanner:
                    adView.AdSize = AdSize.Banner;
                    break;
                case AdBanner.Sizes.LargeBanner:
                    adView.AdSize = AdSize.LargeBanner;
                    break;
                case AdBanner.Sizes.MediumRectangle:
                    adView.AdSize = AdSize.MediumRectangle;
                    break;
                case AdBanner.Sizes.FullBanner:
                    adView.AdSize = AdSize.FullBanner;
                    break;
                case AdBanner.Sizes.Leaderboard:
                    adView.AdSize = AdSize.Leaderboard;
                    break;
                case AdBanner.Sizes.SmartBannerPortrait:
                    adView.AdSize = AdSize.SmartBanner;
                    break;
                default:
                    adView.AdSize = AdSize.Banner;
                    break;
            }

            // A debug session, the test-mode setting and a test-lab device each send every tier to
            // the test loader, whatever tier was asked for.
            if (Debugger.IsAttached || AppSettings.AdTestMode || IsGooglePreLaunchTestEnvironment())
            {

                this.LoadTestBannerAd();
            }
            else
            {
                switch (adPayType)
                {
                    case AdPayTypeEnum.High:
                        this.LoadHighBannerAd();
                        break;
                    case AdPayTypeEnum.Medium:
                        this.LoadMediumBannerAd();
                        break;
                    case AdPayTypeEnum.All:
                        this.LoadAllBannerAd();
                        break;
                }
            }
        }



        void LoadHighBannerAd()
        {
            AdRequest.Builder builder = new AdRequest.Builder();

            // The unit id has to be set before LoadAd; SetNativeControl then puts the view into
            // the layout while the request is still loading.
            adView.AdUnitId = "YOUR_HIGH_BANNER_AD_UNIT_ID";
            adView.LoadAd(builder.Build());

            SetNativeControl(adView);
        }

        void LoadMediumBannerAd()
        {
            // Set before loading so that a failure of this request moves on to the all tier
            // instead of asking for medium again.
            triedMediumAds = true;

            AdRequest.Builder builder = new AdRequest.Builder();

            adView.AdUnitId = "YOUR_MEDIUM_BANNER_AD_UNIT_ID";

            adView.LoadAd(builder.Build());

            SetNativeControl(adView);
        }

        void LoadAllBannerAd()
        {
            triedAllAds = true;

            AdRequest.Builder builder = new AdRequest.Builder();

            adView.AdUnitId = "YOUR_ALL_BANNER_AD_UNIT_ID";

            adView.LoadAd(builder.Build());

            SetNativeControl(adView);
        }

        void LoadTestBannerAd()
        {
            // Both flags are set, so a failed test load ends the chain at once instead of retrying
            // with other tiers.
            triedMediumAds = true;
            triedAllAds = true;

            AdRequest.Builder builder = new AdRequest.Builder();
            adView.AdUnitId = "ca-app-pub-3940256099942544/6300978111";
            builder.AddTestDevice("YOUR_TEST_DEVICE_ID");

            adView.LoadAd(builder.Build());

            SetNativeControl(adView);
        }

        public bool IsGooglePreLaunchTestEnvironment()
        {

            // Reads the secure setting "firebase.test.lab". If the setting is absent it comes back
            // as null, which the ignore-case Equals treats as not equal, so the result is false.
            string testLabSetting = Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, "firebase.test.lab");
            return "true".Equals(testLabSetting, StringComparison.OrdinalIgnoreCase);

        }

        public void OnBannerAdFailedToLoad(int errorCode)
        {
            //try again with different banner types
            if (!triedMediumAds)
            {
                // Example: the high load fails while both flags are false, so the medium tier is
                // requested and flags itself. If that load fails, the all tier is requested. A
                // third failure finds both flags set and does nothing. The error code is not used.
                this.InitializeBannerAd(AdPayTypeEnum.Medium);
            }
            else if (!triedAllAds)
            {
                this.InitializeBannerAd(AdPayTypeEnum.All);
            }
        }

        /// <summary>
        /// Clearing the flags means a later failure on this renderer starts the fallback again at
        /// the medium tier.
        /// </summary>
        public void OnBannerAdLoaded()
        {
            triedMediumAds = false;
            triedAllAds = false;
        }
    }

    /// <summary>
    /// Forwards load success and failure from the AdView to the renderer that created it; closing
    /// an ad triggers nothing.
    /// </summary>
    public class MyAdListener : AdListener
    {
        AdBanner_Droid renderer;

        public MyAdListener(AdBanner_Droid renderer)
        {
            this.renderer = renderer;
        }

        public override void OnAdLoaded()
        {
            base.OnAdLoaded();

            this.renderer.OnBannerAdLoaded();
        }

        public override void OnAdFailedToLoad(int p0)
        {
            base.OnAdFailedToLoad(p0);

            this.renderer.OnBannerAdFailedToLoad(p0);
        }

        public override void OnAdClosed()
        {
        }
    }
}
