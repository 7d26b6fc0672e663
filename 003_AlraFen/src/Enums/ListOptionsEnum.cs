/*
 * List actions numbered from 1, each with a menu label in a Description attribute that the
 * description helpers convert to and from.
 */
using System.ComponentModel;
namespace AlraFen.Enums
{
    public enum ListOptionsEnum
    {
        [Description("Collapse All Groups")]
        CollapseAllGroups = 1,

        [Description("Expand All Groups")]
        ExpandAllGroups = 2,

        [Description("Add Group")]
        AddGroup = 3,

        [Description("Add Item")]
        AddItem = 4,

        [Description("Email List")]
        EmailList = 5,

        [Description("Reset This List To Predefined")]
        ResetListToPredefined = 6,

        /// <summary>
        /// These labels differ only by "This" and "ALL", and exact-match parsing keeps them apart.
        /// </summary>
        [Description("Reset ALL Lists To Predefined")]
        ResetAllListsToPredefined = 7,

        [Description("Print Current List To PDF")]
        PrintCurrentListToPdf = 8,
    }
}
