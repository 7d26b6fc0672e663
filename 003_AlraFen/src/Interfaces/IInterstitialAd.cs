/*
 * Interstitial ad contract: initialize for an AdTypeEnum, start asynchronously for a bool result,
 * and query the loaded and USA flags.
 */
using System.Threading.Tasks;
using AlraFen.Enums;

namespace AlraFen.Interfaces
{
    public interface IInterstitialAd
    {
        void InitializeInterstitialAd(AdTypeEnum adType);
        Task<bool> StartInterstitialAd();
        bool IsLoaded { get; }
        bool IsInUSA { get; }
    }
}
