// Stand-in of Google Mobile Ads for Android (Android.Gms.Ads, Android.Gms.Ads.Reward): banner views and
// the rewarded video ad. Ads never fill: every load ends in the listener's failure callback (no fill),
// unless a test's own call sets MobileAds.FillForTest. Results come on the device's main thread, as the
// SDK's callbacks do. Not the real library.
using System.Collections.Generic;
using Android.Content;
using Android.Gms.Ads.Reward;
using StandIn;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        /// <summary>Test hook, for a test's own call only: ad requests fill while it is true. False by default.</summary>
        public static bool FillForTest { get; set; }

        internal const int ErrorCodeNoFill = 3;

        public static IRewardedVideoAd GetRewardedVideoAdInstance(Context context) => RewardedVideoAd.Instance;
    }

    public class AdRequest : Java.Lang.Object
    {
        internal readonly List<string> TestDevices = new List<string>();

        public class Builder : Java.Lang.Object
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { request.TestDevices.Add(deviceId); return this; }
            public AdRequest Build() => request;
        }
    }

    public abstract class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded() { }
        public virtual void OnAdFailedToLoad(int p0) { }
        public virtual void OnAdClosed() { }
    }

    public sealed class AdSize : Java.Lang.Object
    {
        AdSize(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
        public static AdSize Banner { get; } = new AdSize(320, 50);
        public static AdSize LargeBanner { get; } = new AdSize(320, 100);
        public static AdSize MediumRectangle { get; } = new AdSize(300, 250);
        public static AdSize FullBanner { get; } = new AdSize(468, 60);
        public static AdSize Leaderboard { get; } = new AdSize(728, 90);
        public static AdSize SmartBanner { get; } = new AdSize(-1, -2);
    }

    public class AdView : Android.Views.ViewGroup
    {
        public AdView(Context context) : base(context) { }
        public AdListener AdListener { get; set; }
        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }

        /// <summary>True once an ad has filled the view.</summary>
        public bool ShowsAd { get; private set; }

        public void LoadAd(AdRequest request)
        {
            Phone.Main.Enqueue(() =>
            {
                ShowsAd = MobileAds.FillForTest;
                if (ShowsAd) AdListener?.OnAdLoaded();
                else AdListener?.OnAdFailedToLoad(MobileAds.ErrorCodeNoFill);
            });
        }
    }
}

namespace Android.Gms.Ads.Reward
{
    public interface IRewardItem
    {
        int Amount { get; }
    }

    public interface IRewardedVideoAdListener
    {
        void OnRewarded(IRewardItem reward);
        void OnRewardedVideoAdClosed();
        void OnRewardedVideoAdFailedToLoad(int errorCode);
        void OnRewardedVideoAdLeftApplication();
        void OnRewardedVideoAdLoaded();
        void OnRewardedVideoAdOpened();
        void OnRewardedVideoCompleted();
        void OnRewardedVideoStarted();
    }

    public interface IRewardedVideoAd
    {
        bool IsLoaded { get; }
        IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
        void LoadAd(string adUnitId, AdRequest adRequest);
        void Show();
    }

    /// <summary>The app's one rewarded video ad.</summary>
    sealed class RewardedVideoAd : Java.Lang.Object, IRewardedVideoAd, IRewardItem
    {
        internal static RewardedVideoAd Instance = new RewardedVideoAd(); // one per run of the app

        public bool IsLoaded { get; private set; }
        public IRewardedVideoAdListener RewardedVideoAdListener { get; set; }
        public int Amount => 1;

        public void LoadAd(string adUnitId, AdRequest adRequest)
        {
            Phone.Main.Enqueue(() =>
            {
                IsLoaded = MobileAds.FillForTest;
                if (IsLoaded) RewardedVideoAdListener?.OnRewardedVideoAdLoaded();
                else RewardedVideoAdListener?.OnRewardedVideoAdFailedToLoad(MobileAds.ErrorCodeNoFill);
            });
        }

        /// <summary>Plays the loaded ad to the end: the viewer earns the reward, then the ad closes.</summary>
        public void Show()
        {
            if (!IsLoaded)
                return;
            IsLoaded = false;
            Phone.Main.Enqueue(() =>
            {
                Phone.Show("ad: rewarded video");
                var listener = RewardedVideoAdListener;
                listener?.OnRewardedVideoAdOpened();
                listener?.OnRewardedVideoStarted();
                listener?.OnRewardedVideoCompleted();
                listener?.OnRewarded(this);
                listener?.OnRewardedVideoAdClosed();
            });
        }
    }
}
