/*
 * Declares a picture-update announcement as a NotificationBase subclass that returns fixed values.
 * It is flagged off the notification list and has empty detail HTML, so its stripped detail text
 * is empty too. Nothing is stored per instance, so every instance reports identical data.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.AppReleaseNews
{
    public class Update01132021 : NotificationBase
    {
        public override int Id => 29;
        public override string NameId => "Update01132021";
        public override string NotificationDetailsLastUpdated => "01/13/2021";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.AppReleaseNews;
        public override string Name => "New Pictures!";
        public override bool DaysBeforeIsCalculated => true;

        public override int DaysBefore => 2000;

        public override string MessageTitle => "New Pictures!";
        public override string MessageDescription => "Over 100 New Pictures Have Been Added!\n\nTake a look tap the notification to see!";

        /// <summary>
        /// Regex.Replace on the empty HTML below yields an empty string, not null.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);

        public override string NotificationDetailsHtml => "";

        /// <summary>
        /// False here, while the printable-lists and test entries in this folder return true.
        /// </summary>
        public override bool ShowOnNotificationList => false;

        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;

        /// <summary>
        /// Get-only auto-property never assigned, so it reads as null.
        /// </summary>
        public override string BookingDateTitle { get; }

        public override bool IsPlanningResource => false;
        public override string PlanningResourceTitle { get; }
        public override string PlanningResourceSubTitle { get; }
        public override int PlanningResourceOrderId => 99;
        public override string PlanningResourceUrl => "";
    }
}
