/*
 * Defines a one-day-before countdown notification as a NotificationBase subclass whose overrides
 * are all constants. The day offset is a fixed 1 and is marked not calculated. The entry is
 * flagged off the notification list but still has detail HTML, a derived text version and a URL.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.Both
{
    public class ExciteOnlyOneDayLeft : NotificationBase
    {
        public override int Id => 1;
        public override string NameId => "ExciteOnlyOneDayLeft";
        /// <summary>
        /// Empty string rather than a date, unlike most entries here.
        /// </summary>
        public override string NotificationDetailsLastUpdated => "";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;
        public override string Name => "Only 1 Day Left!";
        public override bool DaysBeforeIsCalculated => false;
        /// <summary>
        /// Fixed value, not produced by the base helper; the companion countdown entry uses 0.
        /// </summary>
        public override int DaysBefore => 1;

        public override string MessageTitle => "Only 1 Day Left!";
        public override string MessageDescription => "Yay! It’s almost time! Make sure you have all of your travel documents in place and don’t forget the sunscreen!";

        /// <summary>
        /// Strips each one-line tag, so the heading becomes the plain sentence inside it, followed
        /// by the newline the verbatim string keeps.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);

        //Does not show on notification page
        public override string NotificationDetailsHtml => @"<h3>Yay! It’s almost time!</h3>
<p>Make sure you have all of your travel documents in place and don’t forget the sunscreen!</p>
";
        /// <summary>
        /// False, and the remark above the HTML agrees.
        /// </summary>
        public override bool ShowOnNotificationList => false;

        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;

        /// <summary>
        /// Get-only auto-property never set, so it is null.
        /// </summary>
        public override string BookingDateTitle { get; }

        public override bool IsPlanningResource => false;
        public override string PlanningResourceTitle { get; }
        public override string PlanningResourceSubTitle { get; }
        public override int PlanningResourceOrderId => 99;
        /// <summary>
        /// A URL is returned even though IsPlanningResource is false and the resource titles are
        /// null.
        /// </summary>
        public override string PlanningResourceUrl => "https://www.tripplanner.example/only-one-day-left";
    }
}
