/*
 * Menu entries whose labels are kept in Description attributes, so GetDescription turns a member
 * into its label and TryParseEnumFromDescription turns a label back into a member.
 */
using System.ComponentModel;
namespace AlraFen.Enums
{
    public enum HambergerMenuEnum
    {
        [Description("Planning Resources")]
        PlanningResources,

        [Description("Cytera News")]
        CyteraNews,

        [Description("Packing List")]
        PackingList,

        [Description("Select Photos")]
        SelectPhotos,

        [Description("Full Screen Slideshow")]
        FullScreenSlideshow,

        [Description("Settings")]
        Settings,

        [Description("Share")]
        Share,

        [Description("Check For Update")]
        CheckForUpdate,

        /// <summary>
        /// The label differs from the member name, so a lookup by label must use "Contact Me", not
        /// "EmailDeveloper".
        /// </summary>
        [Description("Contact Me")]
        EmailDeveloper,

        [Description("Add Widget To Home Screen")]
        AddWidgetToHomeScreen,

        [Description("App Help")]
        AppHelp,

        [Description("Ask A Question")]
        AskAQuestion,

        [Description("Trivia")]
        Trivia,
    }
}
