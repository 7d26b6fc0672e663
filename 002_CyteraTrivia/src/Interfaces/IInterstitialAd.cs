using System.Threading.Tasks;
using CyteraTrivia.Enums;

namespace CyteraTrivia.Interfaces
{
    /// <summary>
    /// Platform contract for the trivia's full-screen ads; callers should check IsLoaded before
    /// starting one.
    /// </summary>
    public interface IInterstitialAd
    {
        void InitializeInterstitialAd(AdTypeEnum adType);
        Task<bool> StartInterstitialAd();
        bool IsLoaded { get; }
    }
}
