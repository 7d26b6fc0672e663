using System.Threading.Tasks;
using CyteraTrivia.Enums;

namespace CyteraTrivia.Interfaces
{
    /// <summary>
    /// Platform contract for the trivia's rewarded video ads; mirrors the interstitial contract.
    /// </summary>
    public interface IRewardedAd
    {
        void InitializeRewardVideo(AdTypeEnum adType);
        Task<bool> StartRewardedVideoAd();
        bool IsLoaded { get; }
    }
}
