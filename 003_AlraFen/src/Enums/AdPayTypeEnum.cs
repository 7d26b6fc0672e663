/*
 * Three ad pay levels numbered from 1, with All as 3.
 */
namespace AlraFen.Enums
{
    public enum AdPayTypeEnum
    {
        High = 1,
        Medium = 2,
        All = 3
    }
}
