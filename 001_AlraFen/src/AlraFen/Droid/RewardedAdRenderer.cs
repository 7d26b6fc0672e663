/*
 * Wraps the Google Mobile Ads rewarded-video API behind IRewardedAd and acts as its own listener
 * for that API. InitializeRewardVideo picks an ad type and starts a load. A failed load falls back
 * from the high tier to the medium tier and then to the all tier for that type, and each tier is
 * tried once per cycle. StartRewardedVideoAd shows a loaded ad and returns a task that the close
 * callback completes with whether a reward was granted. Closing an ad preloads the next one.
 * IsInUSA separately reports the device region from culture settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading.Tasks;
using Android.Gms.Ads;
using Android.Gms.Ads.Reward;
using Android.Provider;
using AlraFen.Droid;
using AlraFen.Enums;
using AlraFen.Interfaces;
using AlraFen.Models;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Application = Android.App.Application;

[assembly: Xamarin.Forms.Dependency(typeof(AlraFen.Droid.RewardedAdRenderer))]
namespace AlraFen.Droid
{
    public class RewardedAdRenderer : Java.Lang.Object, IRewardedVideoAdListener, IRewardedAd
    {
        /// <summary>
        /// Null until InitializeRewardVideo runs, so every other member that reads it depends on
        /// that call happening first.
        /// </summary>
        private IRewardedVideoAd rewardedVideoAd;
        /// <summary>
        /// Selects the ad unit family that each load method uses. A type that matches none of the
        /// four branches makes the load methods request nothing.
        /// </summary>
        private AdTypeEnum currentAdType = AdTypeEnum.RewardedMain;

        /// <summary>
        /// Created anew by each StartRewardedVideoAd that finds a loaded ad. The close callback
        /// completes it, or the failure callback completes it with false when every tier fails
        /// while a show is pending.
        /// </summary>
        TaskCompletionSource<bool> tcs;

        /// <summary>
        /// Set by OnRewarded during a show and read on close to decide the task result.
        /// </summary>
        private bool earnedReward;

        /// <summary>
        /// Fallback progress for the current load cycle. With both false the high tier is in
        /// flight, with only this one true the medium tier is, and with both true the all tier is.
        /// </summary>
        private bool triedMediumAds;
        private bool triedAllAds;

        public void InitializeRewardVideo(AdTypeEnum adType)
        {
            // Stored before loading so that every tier picks units for this type.
            currentAdType = adType;

            rewardedVideoAd = MobileAds.GetRewardedVideoAdInstance(Application.Context);
            rewardedVideoAd.RewardedVideoAdListener = this;

            LoadRewardAd();
        }

        private void LoadRewardAd()
        {
            // A new cycle starts only when nothing is loaded. Clearing both flags makes the first
            // failure go on to the medium tier.
            if (!rewardedVideoAd.IsLoaded)
            {
                triedMediumAds = false;
                triedAllAds = false;

                // The debugger, the app's test flag or a Test Lab device each switch to a fixed
                // unit with a test-device request. If that load fails, the tier chain in
                // OnRewardedVideoAdFailedToLoad still runs, because both flags were just cleared.
                if (Debugger.IsAttached || AppSettings.AdTestMode || IsGooglePreLaunchTestEnvironment())
                {
                    rewardedVideoAd.LoadAd("ca-app-pub-3940256099942544/5224354917",
                        new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build());
                    return;
                }

                LoadHighRewardedAd();
            }
        }

        private void LoadHighRewardedAd()
        {
            if (!rewardedVideoAd.IsLoaded)
            {
                // The checks are separate ifs, but currentAdType holds one value, so at most one
                // request is made.
                if (currentAdType == AdTypeEnum.RewardedMain)
                {
                    //Main REWARDED ad
                    rewardedVideoAd.LoadAd("YOUR_REWARDED_MAIN_HIGH_AD_UNIT_ID", new AdRequest.Builder().Build());
                }

                if (currentAdType == AdTypeEnum.RewardedGenie)
                {
                    //Genie REWARDED ad
                    rewardedVideoAd.LoadAd("YOUR_REWARDED_GENIE_HIGH_AD_UNIT_ID", new AdRequest.Builder().Build());
                }

                if (currentAdType == AdTypeEnum.RewardedMain1)
                {
                    //Main REWARDED RUnway ad
                    rewardedVideoAd.LoadAd("YOUR_REWARDED_MAIN1_HIGH_AD_UNIT_ID", new AdRequest.Builder().Build());
                }

                if (currentAdType == AdTypeEnum.RewardedGenieNoOther)
                {
                    //Main REWARDED GinieNoOther ad
                    rewardedVideoAd.LoadAd("YOUR_REWARDED_GENIE_NO_OTHER_HIGH_AD_UNIT_ID", new AdRequest.Builder().Build());
                }
            }
        }

        private void LoadMediumRewardedAd()
        {
            // Set before the request, so a second failure moves on to the all tier and does not
            // retry this one.
            triedMediumAds = true;
            if (!rewardedVideoAd.IsLoaded)
            {
                if (currentAdType == AdTypeEnum.RewardedMain)
                {
                    //Main REWARDED ad
                    rewardedVideoAd.LoadAd("YOUR_REWARDED_MAIN_MEDIUM_AD_UNIT_ID", new AdRequest.Builder().Build());
                }

                if (currentAdType == AdTypeEnum.RewardedGenie)
                {
                    //Genie REWARDED ad
                    rewardedVideoAd.LoadAd("YOUR_REWARDED_GENIE_MEDIUM_AD_UNIT_ID", new AdRequest.Builder().Build());
                }

                if (currentAdType == AdTypeEnum.RewardedMain1)
                {
                    //Main REWARDED RUnway ad
                    rewardedVideoAd.LoadAd("YOUR_REWARDED_MAIN1_MEDIUM_AD_UNIT_ID", new AdRequest.Builder().Build());
                }

                if (currentAdType == AdTypeEnum.RewardedGenieNoOther)
                {
                    //Genie REWARDED ad with No Other Events
                    rewardedVideoAd.LoadAd("YOUR_REWARDED_GENIE_NO_OTHER_MEDIUM_AD_UNIT_ID", new AdRequest.Builder().Build());
                }
            }
        }

        private void LoadAllRewardedAd()
        {
            // Marks the last tier, so a failure after this one ends the chain.
            triedAllAds = true;

            if (!rewardedVideoAd.IsLoaded)
            {
                if (currentAdType == AdTypeEnum.RewardedMain)
                {
                    //Main REWARDED ad
                    rewardedVideoAd.LoadAd("YOUR_REWARDED_MAIN_ALL_AD_UNIT_ID", new AdRequest.Builder().Build());
                }

                if (currentAdType == AdTypeEnum.RewardedGenie)
                {
                    //Genie REWARDED ad
                    rewardedVideoAd.LoadAd("YOUR_REWARDED_GENIE_ALL_AD_UNIT_ID", new AdRequest.Builder().Build());
                }

                if (currentAdType == AdTypeEnum.RewardedMain1)
                {
                    //Main REWARDED RUnway ad
                    rewardedVideoAd.LoadAd("YOUR_REWARDED_MAIN1_ALL_AD_UNIT_ID", new AdRequest.Builder().Build());
                }

                if (currentAdType == AdTypeEnum.RewardedGenieNoOther)
                {
                    //Genie REWARDED ad NO OTHER - !!!IMPORANT!!! this needs to be new / different then GENIE add as both spereate ADs call the GenieNoOther ad - needs to be a new id
                    rewardedVideoAd.LoadAd("YOUR_REWARDED_GENIE_NO_OTHER_ALL_AD_UNIT_ID", new AdRequest.Builder().Build());
                }
            }
        }

        public bool IsGooglePreLaunchTestEnvironment()
        {
            var result = Android.Provider.Settings.Secure.GetString(Application.Context.ContentResolver, "firebase.test.lab");

            // A null or missing setting compares unequal, so the method returns false. The
            // comparison ignores case, so "TRUE" also counts.
            return "true".Equals(result, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reads through rewardedVideoAd, so InitializeRewardVideo must have run first.
        /// </summary>
        public bool IsLoaded => rewardedVideoAd.IsLoaded;

        public bool IsInUSA
        {
            get
            {
                // The out-of-USA test flag forces false before any region lookup.
                if (AppSettings.IsOutOfUSATestMode)
                {
                    return false;
                }

                var param = new Dictionary<string, string>();

                if (RegionInfo.CurrentRegion == null)
                {
                    Analytics.TrackEvent("currentRegion = NULL");
                    return false;
                }

                var currentRegionThreeLetter = RegionInfo.CurrentRegion.ThreeLetterISORegionName;

                // A blank code is sent to analytics, with a marker text when it is null, and is
                // treated as outside the USA.
                if (string.IsNullOrWhiteSpace(currentRegionThreeLetter))
                {
                    param = new Dictionary<string, string>
                    {
                        { "currentRegionThreeLetter", currentRegionThreeLetter ?? "currentRegionThreeLetter IS NULL" }
                    };

                    Analytics.TrackEvent("NULL currentRegionThreeLetter 97", param);
                    return false;
                }

                // For a United States region the code is "USA" and the result is true, while "CAN"
                // gives false. The comparison is ordinal and case-sensitive.
                return currentRegionThreeLetter == "USA";
            }
        }

        public Task<bool> StartRewardedVideoAd()
        {
            // Cleared before showing so that a reward from an earlier show cannot count for this
            // one.
            earnedReward = false;

            // When no ad is loaded, the returned task completes with false at once.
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

        /// <summary>
        /// Only the fact of a reward is recorded, and the amount has no effect on the task result.
        /// </summary>
        public void OnRewarded(IRewardItem reward)
        {
            earnedReward = true;
            var what = reward.Amount;
        }

        public void OnRewardedVideoAdClosed()
        {
            // True only if OnRewarded fired between Show and close, so closing before the reward
            // yields false.
            if (earnedReward)
            {
                tcs.SetResult(true);
            }
            else
            {
                tcs.SetResult(false);
            }

            //  Preload new ad
            LoadRewardAd();
        }

        public void OnRewardedVideoAdFailedToLoad(int errorCode)
        {
            try
            {
                // Chain order is that a first failure tries medium, a second tries all, and a
                // third ends the cycle. Each Load call reports back through this same callback,
                // which is what drives the next step.
                if (!triedMediumAds)
                {
                    LoadMediumRewardedAd();
                    return;
                }

                if (!triedAllAds)
                {
                    LoadAllRewardedAd();
                    return;
                }

                // Completes a waiting show with false. tcs is null before any show, and the
                // IsCompleted check keeps a finished task from being completed twice.
                if (tcs != null && !tcs.Task.IsCompleted)
                {
                    tcs.SetResult(false);
                }
                var param = new Dictionary<string, string>
                {
                    {
                        "Error", errorCode.ToString()
                    }
                };

                // Only the final failure of the chain is reported, with the ad library's error
                // code as text.
                Analytics.TrackEvent("Ad Failed To Load", param);
            }
            catch (Exception ex)
            {
                // Exceptions are sent to App Center Crashes and are not rethrown into the ad
                // library's callback.
                Crashes.TrackError(ex);
            }
        }

        public void OnRewardedVideoAdLeftApplication()
        {
        }

        public void OnRewardedVideoAdLoaded()
        {
        }

        public void OnRewardedVideoAdOpened()
        {
            // Opening a shown ad resets the chain, so the next failure sequence starts again from
            // the medium tier.
            triedMediumAds = false;
            triedAllAds = false;
        }

        public void OnRewardedVideoCompleted()
        {
        }

        public void OnRewardedVideoStarted()
        {
        }
    }
}
