/*
 * Describes one on-site tip notification whose delivery day depends on when the departure date was
 * set, not on a fixed count of days. It also flags an important date 11 days out and lists itself
 * as planning resource number 2. Every value is a read-only override that NotificationBase reads.
 */
using System;
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.OnSite
{
    public class CustomizeMagicBands : NotificationBase
    {
        public override int Id => 09;
        public override string NameId => "CustomizeMagicBands";
        public override string NotificationDetailsLastUpdated => "10/30/2019";

        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.OnSite;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Tip;
        public override string Name => "Customize MagicBands";
        public override bool DaysBeforeIsCalculated => true;
        /// <summary>
        /// CalculateDaysAfterDateSet(10) takes the days from setting the date to departure,
        /// subtracts 10 and floors the result at 10. Delivery is departure minus DaysBefore, so it
        /// falls 10 days after the date was set. A 99-day gap gives 89; a 15-day gap gives 5,
        /// raised to 10.
        /// </summary>
        public override int DaysBefore => CalculateDaysAfterDateSet(10);
        public override string MessageTitle => "Customize MagicBands";
        public override string MessageDescription => "You can customize your MagicBands as soon as you have made your Cytera Resort hotel reservation.";
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", String.Empty);
        public override string NotificationDetailsHtml => @"";
        public override bool ShowOnNotificationList => true;
        public override bool IsImportantDate => true;
        public override int ImportantDateDaysOut => 11;
        public override string BookingDateTitle => "Last Chance To Customize Magic Bands\n(11 days out)";
        public override bool IsPlanningResource => true;
        public override string PlanningResourceTitle => "MagicBands";
        public override string PlanningResourceSubTitle => "What Is A MagicBand?";
        public override int PlanningResourceOrderId => 2;
        public override string PlanningResourceUrl => @"https://www.syvedex.com/magicbands";
    }
}
