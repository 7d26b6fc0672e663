/*
 * Declares a picture-update announcement as a NotificationBase subclass returning constants. The
 * detail HTML is empty, so the derived plain text is empty as well. The entry is flagged off the
 * notification list and is not a planning resource.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.AppReleaseNews
{
    public class Update04062021 : NotificationBase
    {
        public override int Id => 29;
        public override string NameId => "Update04062021";
        public override string NotificationDetailsLastUpdated => "04/06/2021";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.AppReleaseNews;
        public override string Name => "New Pictures!";
        public override bool DaysBeforeIsCalculated => true;

        public override int DaysBefore => 2000;

        public override string MessageTitle => "New Pictures!";
        public override string MessageDescription => "New Pictures Have Been Added!\n\nTake a look tap the notification to see!";

        /// <summary>
        /// Stripping tags from an empty string returns an empty string, so the plain text here is
        /// never null.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);

        public override string NotificationDetailsHtml => "";

        /// <summary>
        /// False, so this entry carries the same list flag as the other picture update.
        /// </summary>
        public override bool ShowOnNotificationList => false;

        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;

        /// <summary>
        /// Never assigned; a get-only auto-property with no initializer stays null.
        /// </summary>
        public override string BookingDateTitle { get; }

        public override bool IsPlanningResource => false;
        public override string PlanningResourceTitle { get; }
        public override string PlanningResourceSubTitle { get; }
        public override int PlanningResourceOrderId => 99;
        public override string PlanningResourceUrl => "";
    }
}
