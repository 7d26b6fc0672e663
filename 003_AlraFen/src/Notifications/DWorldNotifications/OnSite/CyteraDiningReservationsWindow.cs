/*
 * Holds two on-site notifications around the opening of the dining booking window, one on the
 * opening day and one the day before, each with a fixed DaysBefore. Both show in the notification
 * list, but neither is an important date or a planning resource. The 60-day important date itself
 * comes from CyteraDiningReservations, which falls on the same day as CyteraDiningReservations180.
 */
using System;
using AlraFen.Enums;


namespace AlraFen.Notifications.DWorldNotifications.OnSite
{
    public class CyteraDiningReservations180 : NotificationBase
    {
        public override int Id => 12;

        public override string NameId => "CyteraDiningReservations180";

        public override string NotificationDetailsLastUpdated => "10/30/2019";

        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.OnSite;

        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;

        /// <summary>
        /// Name matches CyteraDiningReservations and CyteraDiningReservations181 exactly, so Name
        /// alone does not tell these apart; MessageTitle and NameId do.
        /// </summary>
        public override string Name => "Cytera Dining Reservations";

        public override bool DaysBeforeIsCalculated => false;

        /// <summary>
        /// This is the same 60 as CyteraDiningReservations, so two notifications are due on that
        /// day: this on-site one and the one owned by both kinds.
        /// </summary>
        public override int DaysBefore => 60;

        public override string MessageTitle => "Your dining reservation booking window is open!";

        public override string MessageDescription => "Starting today you can begin making your Cytera Dining reservations for the entire length of your stay (60+10).";

        /// <summary>
        /// Strips tags from NotificationDetailsHtml each time it is read. Since that HTML is empty,
        /// both classes here produce empty details text.
        /// </summary>
        public override string NotificationDetailsText => System.Text.RegularExpressions.Regex.Replace(this.NotificationDetailsHtml, "<.*?>", String.Empty);

        public override string NotificationDetailsHtml => @"";

        public override bool ShowOnNotificationList => true;

        public override bool IsImportantDate => false;

        public override int ImportantDateDaysOut => 0;

        public override string BookingDateTitle => null;

        public override bool IsPlanningResource => false;

        public override string PlanningResourceTitle => null;

        public override string PlanningResourceSubTitle => null;

        public override int PlanningResourceOrderId => 99;

        public override string PlanningResourceUrl => "https://www.tripplanner.example/on-site-day-of-adr";
    }

    /// <summary>
    /// Sent 61 days out, the day before CyteraDiningReservations180 at 60. The message text relies
    /// on that one-day gap.
    /// </summary>
    public class CyteraDiningReservations181 : NotificationBase
    {
        public override int Id => 12;

        /// <summary>
        /// NameId is the key NotificationBase uses with NotificationAppService for delivered,
        /// remind-later and iOS schedule state. It has to stay unique across notifications, or
        /// their state merges.
        /// </summary>
        public override string NameId => "CyteraDiningReservations181";

        public override string NotificationDetailsLastUpdated => "10/30/2019";

        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.OnSite;

        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;

        public override string Name => "Cytera Dining Reservations";

        public override bool DaysBeforeIsCalculated => false;

        public override int DaysBefore => 61;

        public override string MessageTitle => "Tomorrow your Cytera Dining reservation booking window opens!";

        public override string MessageDescription => "Tomorrow starting at 6am Eastern time you can begin booking dining reservations.";

        public override string NotificationDetailsText => System.Text.RegularExpressions.Regex.Replace(this.NotificationDetailsHtml, "<.*?>", String.Empty);

        public override string NotificationDetailsHtml => @"";

        public override bool ShowOnNotificationList => true;

        public override bool IsImportantDate => false;

        public override int ImportantDateDaysOut => 0;

        public override string BookingDateTitle => "";

        public override bool IsPlanningResource => false;

        public override string PlanningResourceTitle => null;

        public override string PlanningResourceSubTitle => null;

        public override int PlanningResourceOrderId => 99;

        public override string PlanningResourceUrl => "https://www.tripplanner.example/on-site-day-before-adr";
    }

}
