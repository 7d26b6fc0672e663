/*
 * Defines a same-day countdown notification as a NotificationBase subclass returning constants.
 * Its fixed day offset is 0, and it is flagged off the notification list. It still supplies
 * one-heading detail HTML, the text derived from it, and a URL.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.Both
{
    public class ExciteYourGoingToCytera : NotificationBase
    {
        public override int Id => 2;
        public override string NameId => "ExciteYourGoingToCytera";
        public override string NotificationDetailsLastUpdated => "";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;
        public override string Name => "You're Going To Cytera!!!";
        public override bool DaysBeforeIsCalculated => false;
        /// <summary>
        /// Zero, the smallest fixed offset here; the one-day entry uses 1.
        /// </summary>
        public override int DaysBefore => 0;

        public override string MessageTitle => "You're Going To Cytera!!!";
        public override string MessageDescription => "Have a Wonderful Trip!";

        /// <summary>
        /// Removes the h3 tags, leaving "Have a Wonderful Trip!" plus the trailing newline from the
        /// verbatim string.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);

        //Does not show on notification page
        public override string NotificationDetailsHtml => @"<h3>Have a Wonderful Trip!</h3>
";
        /// <summary>
        /// False, matching the remark above the HTML.
        /// </summary>
        public override bool ShowOnNotificationList => false;

        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;

        /// <summary>
        /// Get-only auto-property never assigned, so it is null.
        /// </summary>
        public override string BookingDateTitle { get; }

        public override bool IsPlanningResource => false;
        public override string PlanningResourceTitle { get; }
        public override string PlanningResourceSubTitle { get; }
        public override int PlanningResourceOrderId => 99;
        /// <summary>
        /// Set although the entry is not a planning resource, while its resource titles stay null.
        /// </summary>
        public override string PlanningResourceUrl => "https://www.tripplanner.example/going-to-cytera";
    }
}
