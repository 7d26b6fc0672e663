/*
 * Pay tiers numbered from 1, so a default zero matches no member.
 */
namespace CyteraTrivia.Enums
{
    public enum AdPayTypeEnum
    {
        High = 1,
        Medium = 2,
        All = 3
    }
}
