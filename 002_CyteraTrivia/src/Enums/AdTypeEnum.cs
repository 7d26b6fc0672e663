/*
 * Ad placement kinds numbered 1 to 11 by hand, so a default zero matches no member, and None is 5
 * rather than zero.
 */
namespace CyteraTrivia.Enums
{
    public enum AdTypeEnum
    {
        Slideshow = 1,
        Photos = 2,
        AddDevicePhoto = 3,
        PackingList = 4,
        None = 5, 
        EndOfTriviaRound = 6,
        WhichCyteraForKidsInterstitial = 7,
        MickeyMouseQuotes = 8,
        MickeyMouseTrivia = 9,
        WhichCyteraForKids = 10,
        CountdownInterstitial = 11
    }
}
