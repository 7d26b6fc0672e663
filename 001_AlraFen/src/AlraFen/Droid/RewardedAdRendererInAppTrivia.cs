using Android.Gms.Ads;
using Android.Gms.Ads.Reward;
using Android.Runtime;
using AlraFen.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading.Tasks;
using CyteraTrivia.Interfaces;
using CyteraTrivia.Enums;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Android.App;


namespace AlraFen.Droid
{
    /// <summary>
    /// Shows rewarded video ads for trivia and quote types and reports through a task whether the
    /// reward was earned.
    /// </summary>
    public class RewardedAdRendererInAppTrivia : Java.Lang.Object, IRewardedVideoAdListener, IRewardedAd
    {
        AdTypeEnum currentAdType = AdTypeEnum.MickeyMouseQuotes; // Default

        IRewardedVideoAd rewardedVideoAd;
        TaskCompletionSource<bool> tcs;
        bool earnedReward = false;

        // Use to keep track of our ad waterfalls
        bool triedMediumAds = false;
        bool triedAllAds = false;

        public void InitializeRewardVideo(AdTypeEnum adType)
        {
            currentAdType = adType;
            // The rewarded video instance is shared app-wide, so this listener replaces any set
            // earlier.
            rewardedVideoAd = MobileAds.GetRewardedVideoAdInstance(global::Android.App.Application.Context);
            rewardedVideoAd.RewardedVideoAdListener = this;
            LoadRewardAd();
        }
        void LoadRewardAd()
        {
            // Waterfall flags reset only when no ad is loaded.
            if (!rewardedVideoAd.IsLoaded)
            {
                triedMediumAds = false;
                triedAllAds = false;

                // TEST AD ALWAYS TO BE SHOWN WHEN DEBUGGING
                if (Debugger.IsAttached || AppSettings.AdTestMode || IsGooglePreLaunchTestEnvironment()) // Pre-Launch Testing Environment had TrivialPursuitCities / BeachCities crashing on startup due to ad canvas
                {
                    // Test units are used under a debugger, in test mode or in a test lab.
                    rewardedVideoAd.LoadAd("ca-app-pub-3940256099942544/5224354917", new AdRequest.Builder().AddTestDevice("<ADMOB_TEST_DEVICE_ID>").Build());
                    return;
                }

                LoadHighRewardedAd(); // Always load our high CPM ad network ad first - if that fails, then we will load our medium CPM ad network ad from OnRewardedVideoAdFailedToLoad below
            }
        }

        void LoadHighRewardedAd()
        {
            if (!rewardedVideoAd.IsLoaded)
            {
                // High and medium sources load only for the trivia interstitial type; other types
                // go straight to the all source.
                if (currentAdType == AdTypeEnum.WhichCyteraForKidsInterstitial)
                {
                    rewardedVideoAd.LoadAd("<ADMOB_TRIVIA_REWARDED_HIGH_AD_UNIT_ID>", new AdRequest.Builder().Build()); // WhichCyteraForKids Interstitial [ADMOB]
                }
                else
                {
                    triedMediumAds = true;
                    LoadAllRewardedAd();
                }
            }
        }
        void LoadMediumRewardedAd() // THIS WILL BE OUR MEDIUM CPM AD NETWORK!
        {
            // Flag is set before loading so a second failure goes on to the all source.
            triedMediumAds = true;
            if (!rewardedVideoAd.IsLoaded)
            {
                if (currentAdType == AdTypeEnum.WhichCyteraForKidsInterstitial)
                {
                    rewardedVideoAd.LoadAd("<ADMOB_TRIVIA_REWARDED_MEDIUM_AD_UNIT_ID>", new AdRequest.Builder().Build()); // WhichCyteraForKids Interstitial [UNITY]
                }
            }
        }
        void LoadAllRewardedAd() // THIS WILL BE OUR ALL CPM AD NETWORK!
        {
            triedAllAds = true;
            if (!rewardedVideoAd.IsLoaded)
            {
                // The all source picks a unit per ad type; the trivia interstitial type matches
                // none here.
                if (currentAdType == AdTypeEnum.MickeyMouseQuotes)
                {
                    rewardedVideoAd.LoadAd("<ADMOB_QUOTES_REWARDED_AD_UNIT_ID>", new AdRequest.Builder().Build()); // MickeyMouseQuotes Interstitial [STARTAPP2]
                }
                else if (currentAdType == AdTypeEnum.MickeyMouseTrivia)
                {
                    rewardedVideoAd.LoadAd("<ADMOB_TRIVIA_GAME_REWARDED_AD_UNIT_ID>", new AdRequest.Builder().Build());
                }
                else if (currentAdType == AdTypeEnum.WhichCyteraForKids)
                {
                    rewardedVideoAd.LoadAd("<ADMOB_KIDS_REWARDED_AD_UNIT_ID>", new AdRequest.Builder().Build());
                }
                else if (currentAdType == AdTypeEnum.CountdownInterstitial)
                {
                    rewardedVideoAd.LoadAd("<ADMOB_COUNTDOWN_REWARDED_AD_UNIT_ID>", new AdRequest.Builder().Build());
                }
            }
        }
        

        public bool IsGooglePreLaunchTestEnvironment() // needed because we would load in to the Test environment with no ad provider
        {
            string testlab_setting = Android.Provider.Settings.Secure.GetString(global::Android.App.Application.Context.ContentResolver, "firebase.test.lab");
            // Settings value "true" marks a test lab device; null gives false.
            return "true".Equals(testlab_setting, StringComparison.CurrentCultureIgnoreCase);
        }

        public bool IsLoaded => rewardedVideoAd.IsLoaded;

        public bool IsInUSA
        {
            get
            {
                if (AppSettings.IsOutOfUSATestMode)
                    return false; // Do Out of USA check

                var trackData = new Dictionary<string, string>();

                // Do a test on the region info
                if (RegionInfo.CurrentRegion == null)
                {
                    Analytics.TrackEvent("currentRegion = NULL");
                    return false;
                }

                string currentRegionThreeLetter = RegionInfo.CurrentRegion.ThreeLetterISORegionName;
                if (string.IsNullOrWhiteSpace(currentRegionThreeLetter))
                {
                    trackData = new Dictionary<string, string>()
                    {
                        { "currentRegionThreeLetter", currentRegionThreeLetter ?? "currentRegionThreeLetter IS NULL"}
                    };
                    Analytics.TrackEvent("NULL currentRegionThreeLetter 97", trackData);
                    return false;
                }

                // Only "USA" counts; a null or blank region counts as outside.
                return (currentRegionThreeLetter == "USA");
            }
        }

        public Task<bool> StartRewardedVideoAd()
        {
            // With no loaded ad the returned task completes with false.
            earnedReward = false;
            if (rewardedVideoAd.IsLoaded)
            {
                tcs = new TaskCompletionSource<bool>();
                rewardedVideoAd.Show();
            }
            else
            {
                return Task.FromResult(false);
            }

            return tcs.Task;
        }

        public void OnRewarded(IRewardItem reward)
        {
            earnedReward = true;

            int amount = reward.Amount;

            // TCS prepare for OnClosed so rewards are tracked properly
        }

        public void OnRewardedVideoAdClosed()
        {
            // Result is true only when OnRewarded ran before close.
            if (earnedReward)
            {
                // Reward!
                tcs.SetResult(true);
            }
            else
            {
                // No reward
                tcs.SetResult(false);
            }

            // Preloads the next ad straight after closing.
            LoadRewardAd();
        }

        public void OnRewardedVideoAdFailedToLoad(int errorCode)
        {
            try
            {
                // Failures step from high to medium to all before the pending task finishes with
                // false.
                if (!triedMediumAds) // NOTE: THIS IS WHERE WE LOAD OUR MEDIUM CPM AD NETWORK!
                {
                    LoadMediumRewardedAd();
                    return;
                }
                else
                {
                    if (!triedAllAds)
                    {
                        LoadAllRewardedAd();
                        return;
                    }

                    // No interstitial ad code found - so no reward! This should almost never make this far - we should really load at least one ad network of the below selected
                    if (tcs != null && !tcs.Task.IsCompleted)
                        tcs.SetResult(false);
                }

                var trackInfo = new Dictionary<string, string>
                {
                    { "Error", errorCode.ToString() },
                };
                Analytics.TrackEvent("Ad Failed To Load", trackInfo);
            }
            catch (Exception ex)
            {
                // Errors are logged rather than thrown back into the ads callback.
                Crashes.TrackError(ex);
            }
        }

        public void OnRewardedVideoAdLeftApplication() { }

        public void OnRewardedVideoAdLoaded()
        {
            // A successful load clears the flags so later failures restart the waterfall.
            triedMediumAds = false;
            triedAllAds = false;
        }

        public void OnRewardedVideoAdOpened() { }

        public void OnRewardedVideoCompleted() { }

        public void OnRewardedVideoStarted() { }
    }
}
