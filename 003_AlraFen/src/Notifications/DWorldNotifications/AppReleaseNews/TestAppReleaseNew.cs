/*
 * Describes a test app-release entry as a NotificationBase subclass whose overrides return
 * constants. Unlike most entries beside it, it has a non-empty detail body, but that body contains
 * no tags. The plain text is derived from that body on every read, and nothing is stored per
 * instance.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.AppReleaseNews
{
    public class TestAppReleaseNew : NotificationBase
    {
        public override int Id => 21;
        public override string NameId => "TestAppReleaseNew";
        public override string NotificationDetailsLastUpdated => "TestAppReleaseNew";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.AppReleaseNews;
        public override string Name => "TestAppReleaseNew!";
        public override bool DaysBeforeIsCalculated => true;

        public override int DaysBefore => 2000;

        public override string MessageTitle => "TestAppReleaseNew!";
        public override string MessageDescription => "TestAppReleaseNew!\n\nTap the notification to see!";

        /// <summary>
        /// The HTML below has no angle brackets, so the tag-stripping replace returns it unchanged
        /// and the plain text equals the HTML exactly.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);

        public override string NotificationDetailsHtml => "TestAppReleaseNew...........................TestAppReleaseNew";

        public override bool ShowOnNotificationList => true;

        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;

        /// <summary>
        /// Never assigned. A get-only auto-property without an initializer or constructor stays
        /// null, and so do both planning-resource titles below.
        /// </summary>
        public override string BookingDateTitle { get; }

        public override bool IsPlanningResource => false;
        public override string PlanningResourceTitle { get; }
        public override string PlanningResourceSubTitle { get; }
        public override int PlanningResourceOrderId => 99;
        /// <summary>
        /// Returns an empty string rather than null, even though IsPlanningResource is false.
        /// </summary>
        public override string PlanningResourceUrl => "";
    }
}
