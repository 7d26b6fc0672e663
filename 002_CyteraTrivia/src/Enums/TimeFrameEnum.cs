/*
 * Time ranges with Description labels, where AllTime displays as "All Time".
 */
using System.ComponentModel;

namespace CyteraTrivia.Enums
{
    public enum TimeFrameEnum
    {
        [Description("Week")]
        Week,
        [Description("Month")]
        Month,
        [Description("All Time")]
        AllTime
    }
}
