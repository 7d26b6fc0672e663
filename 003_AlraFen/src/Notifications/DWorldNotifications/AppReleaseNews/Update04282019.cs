/*
 * Defines one app-release-news notification as a set of fixed overrides of NotificationBase. Its
 * plain-text details are rebuilt from its HTML details on every read, so only the HTML needs
 * editing when the message changes. The important-date and planning-resource members are switched
 * off. The title members declared with bare getters stay null because nothing in the class assigns
 * them.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.AppReleaseNews
{
    public class Update04282019 : NotificationBase
    {
        public override int Id => 18;
        public override string NameId => "Update04282019";
        public override string NotificationDetailsLastUpdated => "4/28/2019";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.AppReleaseNews;

        // Meta Data
        public override string Name => "New Feature!";
        public override bool DaysBeforeIsCalculated => true;

        public override int DaysBefore => 2000;
        public override string MessageTitle => "New Planning Resources Page!";
        public override string MessageDescription => "The Reminders page has been redesigned into the new Planning Resources page!";
        /// <summary>
        /// The lazy pattern removes each tag, from its opening bracket to the nearest closing
        /// bracket, and keeps the text and line breaks. For example, "&lt;h2&gt;New Planning
        /// Resources Page!&lt;/h2&gt;\r\n" becomes "New Planning Resources Page!\r\n". Character
        /// entities would be left undecoded.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);

        /// <summary>
        /// Each element ends with "\r\n", which survives tag stripping and gives the text form one
        /// line per heading or list item.
        /// </summary>
        public override string NotificationDetailsHtml => "<h2>New Planning Resources Page!</h2>\r\n" +
                                                                "<h1>Now Featuring!</h1>\r\n" +
                                                                "<ul>\r\n" +
                                                                "<li>Your exact date for Important Booking dates!</li>\r\n" +
                                                                "<li>A cleaner look at all of the planning resources available through the Countdown To The Mouse app</li>\r\n" +
                                                                "<li>A cleaner look at all of your past due notifications</li>\r\n" +
                                                                "</ul>\r\n" +
                                                                "<h1>Located in the Planning Resources page</h1>\r\n";
        public override bool ShowOnNotificationList => false;

        // Important Dates - This should really only have a few true for the app
        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;
        public override string BookingDateTitle { get; }

        // Planning Resources
        public override bool IsPlanningResource => false;
        public override string PlanningResourceTitle { get; }
        public override string PlanningResourceSubTitle { get; }
        public override int PlanningResourceOrderId => 99;
        public override string PlanningResourceUrl => "";
    }
}
