/*
 * Round categories whose Description texts GetDescription and TryParseEnumFromDescription map to
 * and from display labels.
 */
using System.ComponentModel;

namespace CyteraTrivia.Enums
{
    public enum GameCategoryEnum
    {
        [Description("Movies")]
        Movies,
        [Description("Parks")]
        Parks,
        [Description("All Categories")]
        AllCategories
    }
}
