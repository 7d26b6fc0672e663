/*
 * Rewarded video ad contract: initialize for an AdTypeEnum, start asynchronously for a bool
 * result, and query the loaded and USA flags.
 */
using System.Threading.Tasks;
using AlraFen.Enums;

namespace AlraFen.Interfaces
{
    public interface IRewardedAd
    {
        void InitializeRewardVideo(AdTypeEnum adType);
        Task<bool> StartRewardedVideoAd();
        bool IsLoaded { get; }
        bool IsInUSA { get; }
    }
}
