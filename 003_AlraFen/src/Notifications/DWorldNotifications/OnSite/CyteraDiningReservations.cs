/*
 * Describes the dining reservation notification used by both owner kinds. It is delivered 60 days
 * before departure, flagged as a 60-day important date and listed as planning resource number 4.
 */
using System;
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.OnSite
{
    public class CyteraDiningReservations : NotificationBase
    {
        public override int Id => 11;

        public override string NameId => "CyteraDiningReservations";
        public override string NotificationDetailsLastUpdated => "10/30/2019";

        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;
        public override string Name => "Cytera Dining Reservations";
        /// <summary>
        /// With DaysBeforeIsCalculated false, DaysBefore is the plain constant 60, so DeliveredDate
        /// is departure minus 60 days. It equals ImportantDateDaysOut, so the message arrives on
        /// the date it announces.
        /// </summary>
        public override bool DaysBeforeIsCalculated => false;
        public override int DaysBefore => 60;
        public override string MessageTitle => "Cytera's Advanced Dining Reservations";
        public override string MessageDescription => "You can begin making dining reservations 60 days prior to the start of your trip.";
        /// <summary>
        /// Tags are stripped with a lazy pattern on every read. The HTML below is empty, so the
        /// text is empty too.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", String.Empty);
        public override string NotificationDetailsHtml => @"";
        public override bool ShowOnNotificationList => true;
        public override bool IsImportantDate => true;
        public override int ImportantDateDaysOut => 60;
        public override string BookingDateTitle => "Cytera Dining Reservation Booking Opens\n(60 days out)";
        public override bool IsPlanningResource => true;
        public override string PlanningResourceTitle => "Cytera's Advanced Dining Reservations";
        public override string PlanningResourceSubTitle => "Select restaurants at Cytera World Theme parks, Cytera Resort hotels and Cytera Springs accept Advanced Dining Reservations (ADRs).";
        /// <summary>
        /// Order 4 places this after CustomizeMagicBands (2) and FastPassBookingWindowIsApproaching
        /// (3) among the planning resources shown.
        /// </summary>
        public override int PlanningResourceOrderId => 4;
        public override string PlanningResourceUrl => @"https://www.syvedex.com/cytera-dining-reservations";
    }
}
