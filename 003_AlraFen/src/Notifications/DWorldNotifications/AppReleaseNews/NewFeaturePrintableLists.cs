/*
 * Describes one app-release announcement as a NotificationBase subclass whose overrides all return
 * fixed values, so the class holds no state and every read gives the same data. The plain detail
 * text is derived from the detail HTML on each read. Because the HTML is empty, both come back
 * empty.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.AppReleaseNews
{
    public class NewFeaturePrintableLists : NotificationBase
    {
        public override int Id => 30;
        public override string NameId => "NewFeaturePrintableLists";
        public override string NotificationDetailsLastUpdated => "TestAppReleaseNew";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.AppReleaseNews;
        public override string Name => "New Printable Packing Lists Feature!";
        /// <summary>
        /// This entry flags its day offset as not calculated, yet it returns the same constant 2000
        /// as the calculated announcements beside it.
        /// </summary>
        public override bool DaysBeforeIsCalculated => false;

        public override int DaysBefore => 2000;

        public override string MessageTitle => "New Feature!";
        public override string MessageDescription => "Packing Lists Are Now Printable!\n\nTap the notification to see!";

        /// <summary>
        /// The lazy pattern removes each tag up to its first closing bracket, so
        /// "&lt;b&gt;Hi&lt;/b&gt;" becomes "Hi". With the empty HTML below, the result is an empty
        /// string.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);

        public override string NotificationDetailsHtml => "";

        public override bool ShowOnNotificationList => true;

        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;

        /// <summary>
        /// Get-only auto-property with no initializer and no constructor, so it stays null. The two
        /// planning-resource titles below behave the same way.
        /// </summary>
        public override string BookingDateTitle { get; }

        public override bool IsPlanningResource => false;
        public override string PlanningResourceTitle { get; }
        public override string PlanningResourceSubTitle { get; }
        public override int PlanningResourceOrderId => 99;
        public override string PlanningResourceUrl => "";
    }
}
