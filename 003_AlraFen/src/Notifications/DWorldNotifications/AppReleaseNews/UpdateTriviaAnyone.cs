/*
 * Supplies one app-release-news notification as constant overrides of NotificationBase. It has the
 * same shape as the other release-news entries here apart from its identifiers and message. Its
 * details are empty, so both the HTML and the derived text are empty strings, and the
 * planning-resource title members return null.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.AppReleaseNews
{
    public class UpdateTriviaAnyone : NotificationBase
    {
        public override int Id => 333;
        public override string NameId => "UpdateTriviaAnyone";
        public override string NotificationDetailsLastUpdated => "07/26/2021";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.AppReleaseNews;

        // Meta Data
        public override string Name => "Trivia Anyone?";
        public override bool DaysBeforeIsCalculated => true;

        public override int DaysBefore => 2000;
        public override string MessageTitle => "Trivia Anyone?";
        /// <summary>
        /// Two "\n" characters leave an empty line between the announcement and the prompt to tap.
        /// </summary>
        public override string MessageDescription => "A Trivia Section has been added to the app!\n\nGive it a try! Tap the notification to see!";
        /// <summary>
        /// Stripping an empty string yields an empty string, so the text form stays in step with
        /// the HTML if details are added later.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);

        public override string NotificationDetailsHtml => "";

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
