using Android.App;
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

[assembly: Xamarin.Forms.Dependency(typeof(AlraFen.Droid.InterstitialAdRendererInAppTrivia))]
namespace AlraFen.Droid
{
    /// <summary>
    /// Shows rewarded video ads for trivia interstitials and reports through a task whether the
    /// reward was earned.
    /// </summary>
    public class InterstitialAdRendererInAppTrivia : Java.Lang.Object, IRewardedVideoAdListener, IInterstitialAd
    {
        AdTypeEnum currentInterstitialAdType = AdTypeEnum.WhichCyteraForKidsInterstitial;

        IRewardedVideoAd rewardedVideoAd;
        TaskCompletionSource<bool> tcs;
        bool earnedReward = false;

        // Use to keep track of our ad waterfalls
        bool triedMediumAds = false;
        bool triedAllAds = false;

        public void InitializeInterstitialAd(AdTypeEnum adType)
        {
            currentInterstitialAdType = adType;
            // The rewarded video instance is shared app-wide, so this listener replaces any set
            // earlier.
            rewardedVideoAd = MobileAds.GetRewardedVideoAdInstance(global::Android.App.Application.Context);
            rewardedVideoAd.RewardedVideoAdListener = this;
            LoadInterstitialAd();
        }
        void LoadInterstitialAd()
        {
            // Waterfall flags reset only when no ad is loaded, starting a fresh high, medium, all
            // sequence.
            if (!rewardedVideoAd.IsLoaded)
            {
                triedMediumAds = false;
                triedAllAds = false;

                // TEST AD ALWAYS TO BE SHOWN WHEN DEBUGGING
                if (Debugger.IsAttached || AppSettings.AdTestMode || IsGooglePreLaunchTestEnvironment()) // Pre-Launch Testing Environment had TrivialPursuitCities / BeachCities crashing on startup due to ad canvas
                {
                    // Test units are used under a debugger, in test mode or in a test lab, so the
                    // real units are never hit there.
                    rewardedVideoAd.LoadAd("ca-app-pub-3940256099942544/1033173712", new AdRequest.Builder().AddTestDevice("<ADMOB_TEST_DEVICE_ID>").Build());
                    return;
                }

                // Failure of this load moves on to the medium source in
                // OnRewardedVideoAdFailedToLoad.
                LoadHighInterstitialAd(); // Always load our high CPM ad network ad first - if that fails, then we will load our medium CPM ad network ad from OnRewardedVideoAdFailedToLoad below
            }
        }
        void LoadHighInterstitialAd()
        {
            if (!rewardedVideoAd.IsLoaded)
            {
                // Only the trivia interstitial type loads anything; other types issue no request
                // and get no callback.
                if (currentInterstitialAdType == AdTypeEnum.WhichCyteraForKidsInterstitial)
                {
                    rewardedVideoAd.LoadAd("<ADMOB_TRIVIA_INTERSTITIAL_HIGH_AD_UNIT_ID>", new AdRequest.Builder().Build()); // WhichCyteraForKids Interstitial [ADMOB]
                }
            }
        }
        void LoadMediumInterstitialAd() // THIS WILL BE OUR MEDIUM CPM AD NETWORK!
        {
            // Flag is set before loading so a second failure goes on to the all source.
            triedMediumAds = true;
            if (!rewardedVideoAd.IsLoaded)
            {
                if (currentInterstitialAdType == AdTypeEnum.WhichCyteraForKidsInterstitial)
                {
                    rewardedVideoAd.LoadAd("<ADMOB_TRIVIA_INTERSTITIAL_MEDIUM_AD_UNIT_ID>", new AdRequest.Builder().Build()); // WhichCyteraForKids Interstitial [UNITY]
                }
            }
        }
        void LoadAllInterstitialAd() // THIS WILL BE OUR ALL CPM AD NETWORK!
        {
            triedAllAds = true;
            if (!rewardedVideoAd.IsLoaded)
            {
                if (currentInterstitialAdType == AdTypeEnum.WhichCyteraForKidsInterstitial)
                {
                    rewardedVideoAd.LoadAd("<ADMOB_TRIVIA_INTERSTITIAL_ALL_AD_UNIT_ID>", new AdRequest.Builder().Build()); // WhichCyteraForKids Interstitial [UNITY2]
                }
            }
        }
        public bool IsGooglePreLaunchTestEnvironment() // needed because we would load in to the Test environment with no ad provider
        {
            string testlab_setting = Android.Provider.Settings.Secure.GetString(global::Android.App.Application.Context.ContentResolver, "firebase.test.lab");
            // Settings value "true" marks a test lab device; a missing setting returns null and
            // gives false.
            return "true".Equals(testlab_setting, StringComparison.CurrentCultureIgnoreCase);
        }

        public bool IsLoaded => rewardedVideoAd.IsLoaded;

        public bool IsInUSA
        {
            get
            {
                // Test mode forces the out of USA path.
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

                // Only the region code "USA" counts; a null or blank region counts as outside.
                return (currentRegionThreeLetter == "USA");
            }
        }

        public Task<bool> StartInterstitialAd()
        {
            // With no loaded ad the returned task completes with false at once.
            earnedReward = false;
            if (rewardedVideoAd.IsLoaded)
            {
                // A new task per show lets the close or failure callback finish exactly this
                // request.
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
            // OnRewarded sets earnedReward before close, so closing without watching gives false.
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

            // Preloads the next ad straight after closing so another is ready.
            LoadInterstitialAd();
        }

        public void OnRewardedVideoAdFailedToLoad(int errorCode)
        {
            try
            {
                // Failures step from high to medium to all; after the all source fails the pending
                // task finishes with false.
                if (!triedMediumAds) // NOTE: THIS IS WHERE WE LOAD OUR MEDIUM CPM AD NETWORK!
                {
                    LoadMediumInterstitialAd();
                    return;
                }
                else
                {
                    if (!triedAllAds)
                    {
                        LoadAllInterstitialAd();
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
            // A successful load clears the flags so the next failure restarts from the medium
            // source.
            triedMediumAds = false;
            triedAllAds = false;
        }

        public void OnRewardedVideoAdOpened() { }

        public void OnRewardedVideoCompleted() { }

        public void OnRewardedVideoStarted() { }



        public Task<bool> StartInterstitialVideoAd()
        {
            throw new NotSupportedException();
        }
    }
}
