/*
 * Two game modes, each tagged with a Description display label.
 */
using System.ComponentModel;

namespace CyteraTrivia.Enums
{
    public enum GameModeEnum
    {
        [Description("Speed")]
        Speed,
        [Description("Accuracy")]
        Accuracy
    }
}
