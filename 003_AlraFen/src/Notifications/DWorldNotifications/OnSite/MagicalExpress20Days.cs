/*
 * Defines the reminder entry that pairs with MagicalExpress, using a smaller DaysBefore and a
 * message about paperwork and luggage tags. All values are constant overrides of NotificationBase.
 * The entry is listed on the notification list but is not a planning resource and not an important
 * date.
 */
using System;
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.OnSite
{
    public class MagicalExpress20Days : NotificationBase
    {
        public override int Id => 23;

        public override string NameId => "MagicalExpress20Days";
        public override string NotificationDetailsLastUpdated => "10/30/2019";

        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.OnSite;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;
        public override string Name => "It's almost time!";
        public override bool DaysBeforeIsCalculated => false;
        /// <summary>
        /// The count is 20, compared with 75 in MagicalExpress. Both counts are literals because
        /// DaysBeforeIsCalculated is false.
        /// </summary>
        public override int DaysBefore => 20;
        public override string MessageTitle => "It's almost time!";
        public override string MessageDescription => "If using Cytera’s Magical Express and complementary luggage delivery service make sure you have received your paperwork and luggage tags.";
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", String.Empty);
        /// <summary>
        /// The body is empty, so NotificationDetailsText also yields an empty string.
        /// </summary>
        public override string NotificationDetailsHtml => @"";
        public override bool ShowOnNotificationList => true;
        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;
        public override string BookingDateTitle { get; }
        public override bool IsPlanningResource => false;
        /// <summary>
        /// PlanningResourceTitle returns an empty string, but PlanningResourceSubTitle has no
        /// initializer and returns null. A caller that tests the two for null sees different
        /// results.
        /// </summary>
        public override string PlanningResourceTitle => "";
        public override string PlanningResourceSubTitle { get; }
        public override int PlanningResourceOrderId => 0;
        /// <summary>
        /// A URL is still given even though IsPlanningResource is false.
        /// </summary>
        public override string PlanningResourceUrl => @"https://www.syvedex.com/disneys-magical-express";
    }
}
