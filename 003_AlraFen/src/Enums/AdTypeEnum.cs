/*
 * Ad placement kinds numbered 1 to 10; None is 5, so an unset value of 0 matches no member.
 */
namespace AlraFen.Enums
{
    public enum AdTypeEnum
    {
        Slideshow = 1,
        Photos = 2,
        AddDevicePhoto = 3,
        PackingList = 4,
        None = 5,
        CountdownInterstitial = 6,
        RewardedMain = 7,
        RewardedGenie = 8,
        RewardedMain1 = 9,
        RewardedGenieNoOther = 10
    }
}
