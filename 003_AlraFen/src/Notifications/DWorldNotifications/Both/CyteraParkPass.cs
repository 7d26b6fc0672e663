/*
 * Defines a notification that is also a planning resource, as a NotificationBase subclass. Every
 * override is a constant except DaysBefore, which calls an inherited helper on each read. The
 * detail HTML is empty, so the derived text is empty. The title, subtitle, order and URL are all
 * filled, while BookingDateTitle stays null.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.Both
{
    public class CyteraParkPass : NotificationBase
    {
        public override int Id => 53;
        public override string NameId => "CyteraParkPass";
        public override string NotificationDetailsLastUpdated => "05/31/2021";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;
        public override string Name => "Cytera Park Pass System";
        public override bool DaysBeforeIsCalculated => true;

        /// <summary>
        /// Expression-bodied, so CalculateDaysAfterDateSet runs with 5 on every read instead of
        /// returning a fixed number as the countdown and announcement entries do.
        /// </summary>
        public override int DaysBefore => CalculateDaysAfterDateSet(5);

        public override string MessageTitle => "Cytera Park Pass Reservation";
        public override string MessageDescription => "Cytera has implemented a new reservation system, Cytera Park Pass, to help control crowd levels.\n Tap for more info...";

        /// <summary>
        /// Stripping tags from the empty HTML below returns an empty string.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);

        public override string NotificationDetailsHtml => "";

        public override bool ShowOnNotificationList => true;

        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;

        /// <summary>
        /// Get-only auto-property never assigned, so it is null.
        /// </summary>
        public override string BookingDateTitle { get; }

        /// <summary>
        /// True, and unlike the non-resource entries, the title, subtitle, order and URL below
        /// carry real values instead of null or empty.
        /// </summary>
        public override bool IsPlanningResource => true;
        public override string PlanningResourceTitle => "Cytera Park Pass System";
        public override string PlanningResourceSubTitle => "Cytera has implemented a new reservation system, Cytera Park Pass, to help control crowd levels.";
        /// <summary>
        /// Order 0 is the lowest here; TipMyCyteraExperienceBoth uses 1 and the non-resource
        /// entries use 99.
        /// </summary>
        public override int PlanningResourceOrderId => 0;
        public override string PlanningResourceUrl => "https://www.tripplanner.example/cytera-park-pass-reservation-sytem";
    }
}
