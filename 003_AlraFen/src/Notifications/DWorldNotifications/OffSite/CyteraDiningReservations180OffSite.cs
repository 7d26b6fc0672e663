/*
 * Describes one fixed off-site notification by overriding every member of NotificationBase with a
 * constant, so an instance holds no state and each read returns the same value. The plain-text
 * details are derived on each read by stripping tags from the HTML details, which here is an empty
 * verbatim string. Its planning-resource flag is false, and its two planning titles are left
 * unset.
 */
namespace AlraFen.Notifications.DWorldNotifications.OffSite
{
    public class CyteraDiningReservations180OffSite : NotificationBase
    {

        public override int Id
        {
            get
            {
                return 4;
            }
        }
        public override string NameId
        {
            get
            {
                return "CyteraDiningReservations180OffSite";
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
                // A fixed day count, with DaysBeforeIsCalculated above reporting false.
                // CyteraDiningReservations181OffSite uses 61, one day more, and its message speaks
                // of tomorrow while this one speaks of today.
                return 60;
            }
        }
        public override string MessageTitle
        {
            get
            {
                return "Your dining reservation booking window is open!";
            }
        }
        public override string MessageDescription
        {
            get
            {
                return "Starting today you can begin making your Cytera dining reservations.";
            }
        }
        public override string NotificationDetailsText
        {
            get
            {
                // The lazy pattern removes each tag up to its first '>', but '.' does not match a
                // newline by default, so a tag split across lines would stay. With the empty HTML
                // below, the result is empty too.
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
        /// <summary>
        /// Get-only auto-property with no initializer or constructor assignment, so it always
        /// returns null.
        /// </summary>
        public override string BookingDateTitle { get; }
        public override bool IsPlanningResource
        {
            get
            {
                return false;
            }
        }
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
                // A URL is returned even though IsPlanningResource is false, so that flag does not
                // tell a reader this value is empty.
                return "https://www.syvedex.com/off-site-day-of-adr";
            }
        }
    }
}
