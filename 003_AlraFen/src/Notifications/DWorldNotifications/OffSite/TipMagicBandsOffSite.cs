/*
 * Defines the off-site MagicBands tip as constant overrides on NotificationBase. It is the only
 * entry here typed Tip. It is also the only one whose DaysBefore comes from a call,
 * CalculateDaysAfterDateSet(10), which runs on every read. It is listed as planning resource 2 and
 * carries no details markup.
 */
using AlraFen.Enums;
using System.Text.RegularExpressions;

namespace AlraFen.Notifications.DWorldNotifications.OffSite
{
    // 8
    public class TipMagicBandsOffSite : NotificationBase
    {
        public override int Id => 8;
        public override string NameId => "TipMagicBandsOffSite";
        public override string NotificationDetailsLastUpdated => "2/23/2019";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.OffSite;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Tip;
        public override string Name => "MagicBands";
        /// <summary>
        /// The flag is true here because DaysBefore below is computed rather than fixed. The other
        /// four classes pair false with a constant.
        /// </summary>
        public override bool DaysBeforeIsCalculated => true;
        /// <summary>
        /// The result depends entirely on CalculateDaysAfterDateSet with the argument 10. No
        /// constant day count is stored in this class.
        /// </summary>
        public override int DaysBefore => CalculateDaysAfterDateSet(10);
        public override string MessageTitle => "MagicBands";
        public override string MessageDescription => "What is a MagicBand?";
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty); 
        /// <summary>
        /// No markup is given. Regex.Replace leaves a string without tags unchanged, so
        /// NotificationDetailsText matches this value.
        /// </summary>
        public override string NotificationDetailsHtml => $@"";
        public override bool ShowOnNotificationList => true;
        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;
        /// <summary>
        /// This get-only auto-property is never assigned, so it reads as null.
        /// </summary>
        public override string BookingDateTitle { get; }
        public override bool IsPlanningResource => true;
        public override string PlanningResourceTitle => "MagicBands";
        public override string PlanningResourceSubTitle => "What Is A MagicBand?";
        /// <summary>
        /// Order 2 is the lowest order among the listed planning resources here (2, 3, 17).
        /// </summary>
        public override int PlanningResourceOrderId => 2;
        public override string PlanningResourceUrl => "https://www.syvedex.com/magicbands";
    }
}
