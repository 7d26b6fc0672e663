/*
 * The app variants, each with a display name in a Description attribute that GetDescription
 * returns and TryParseEnumFromDescription maps back.
 */
using System.ComponentModel;

namespace AlraFen.Enums
{
    public enum AppNameEnum
    {
        [Description("Countdown To The Mouse")]
        CountdownToTheMouse,

        [Description("Countdown To The Beach")]
        CountdownToTheBeach,

        [Description("Countdown To The Mouse Kids")]
        CountdownToTheMouseKids,

        [Description("Universal Studios Countdown")]
        UniversalStudiosCountdown
    }
}
