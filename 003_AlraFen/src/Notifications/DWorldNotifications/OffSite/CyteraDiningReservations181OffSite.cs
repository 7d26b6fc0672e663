/*
 * Defines a constant off-site notification that fires one day before the entry in
 * CyteraDiningReservations180OffSite. It shares that entry's name, owner, type and fixed-day setup
 * but uses a day count one higher and a message about tomorrow. Every member is a constant
 * override of NotificationBase, and the plain-text details are derived from the empty HTML on
 * every read.
 */
namespace AlraFen.Notifications.DWorldNotifications.OffSite
{
    public class CyteraDiningReservations181OffSite : NotificationBase
    {
        public override int Id
        {
            get
            {
                return 20;
            }
        }
        public override string NameId
        {
            get
            {
                return "CyteraDiningReservations181OffSite";
            }
        }

        public override string NotificationDetailsLastUpdated
        {
            get
            {
                return "10/30/2019";
            }
        }
        public override Enums.NotificationOwnerEnum NotificationOwner
        {
            get
            {
                return Enums.NotificationOwnerEnum.OffSite;
            }
        }
        public override Enums.NotificationTypeEnum NotificationType
        {
            get
            {
                return Enums.NotificationTypeEnum.Notification;
            }
        }
        public override string Name
        {
            get
            {
                return "Cytera Dining Reservations";
            }
        }
        public override bool DaysBeforeIsCalculated
        {
            get
            {
                return false;
            }
        }
        public override int DaysBefore
        {
            get
            {
                // 61 against the companion's 60, so this one fires a day earlier. Changing one
                // count without the other leaves the "tomorrow" wording in MessageTitle and
                // MessageDescription out of step.
                return 61;
            }
        }
        public override string MessageTitle
        {
            get
            {
                return "Tomorrow your Cytera Dining reservation booking window opens!";
            }
        }
        public override string MessageDescription
        {
            get
            {
                // The hour and time zone are part of the text itself; nothing here converts them
                // to the reader's local time.
                return "Tomorrow starting at 6am Eastern time you can begin booking dining reservations.";
            }
        }
        public override string NotificationDetailsText
        {
            get
            {
                return System.Text.RegularExpressions.Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);
            }
        }
        public override string NotificationDetailsHtml
        {
            get
            {
                return @"";
            }
        }
        public override bool ShowOnNotificationList
        {
            get
            {
                return true;
            }
        }
        public override bool IsImportantDate
        {
            get
            {
                return false;
            }
        }
        public override int ImportantDateDaysOut
        {
            get
            {
                return 0;
            }
        }
        public override string BookingDateTitle
        {
            get
            {
                // Returns an empty string, not null, unlike the companion entry, whose
                // BookingDateTitle is an unset auto-property.
                return "";
            }
        }
        public override bool IsPlanningResource
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Unset get-only auto-properties, so both titles read as null.
        /// </summary>
        public override string PlanningResourceTitle { get; }
        public override string PlanningResourceSubTitle { get; }
        public override int PlanningResourceOrderId
        {
            get
            {
                return 99;
            }
        }
        public override string PlanningResourceUrl
        {
            get
            {
                // Returned even though IsPlanningResource is false; only the final path segment
                // differs from the companion entry's URL.
                return "https://www.syvedex.com/off-site-day-before-adr";
            }
        }
    }
}
