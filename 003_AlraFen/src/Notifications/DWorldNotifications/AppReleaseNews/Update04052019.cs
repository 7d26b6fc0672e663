/*
 * Defines a feature announcement as a NotificationBase subclass whose overrides are constants. Its
 * detail HTML holds two headings, and the plain text is obtained from that HTML by deleting tags
 * each time it is read. It is flagged off the notification list.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.AppReleaseNews
{
    public class Update04052019 : NotificationBase
    {
        public override int Id => 18;
        public override string NameId => "Update04052019";
        public override string NotificationDetailsLastUpdated => "4/5/2019";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.AppReleaseNews;
        public override string Name => "New Feature!";
        public override bool DaysBeforeIsCalculated => true;

        public override int DaysBefore => 2000;

        public override string MessageTitle => "New Widget Slideshow Feature!";
        public override string MessageDescription => "Rotate through all of your favorite images with the new Widget Slideshow Feature!";

        /// <summary>
        /// Removing the tags from the HTML below leaves the two heading texts, separated by the
        /// newline between them and followed by a trailing newline, since only markup matches the
        /// pattern.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);

        /// <summary>
        /// Verbatim string, so the line breaks typed in the source are part of the value. Each tag
        /// sits on one line, which the non-newline-matching dot in the pattern above requires.
        /// </summary>
        public override string NotificationDetailsHtml => @"<h2>Rotate through all of your favorite images with the new Widget Slideshow Feature!</h2>
<h1>Located in the Set Image page</h1>
";

        /// <summary>
        /// False, like the other picture and feature updates in this folder.
        /// </summary>
        public override bool ShowOnNotificationList => false;

        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;

        /// <summary>
        /// Get-only auto-property with no assignment anywhere, so it is null.
        /// </summary>
        public override string BookingDateTitle { get; }

        public override bool IsPlanningResource => false;
        public override string PlanningResourceTitle { get; }
        public override string PlanningResourceSubTitle { get; }
        public override int PlanningResourceOrderId => 99;
        public override string PlanningResourceUrl => "";
    }
}
