/*
 * Declares one app-release-news notification through fixed overrides of NotificationBase. Unlike
 * the other release-news entries here, it sets DaysBeforeIsCalculated to false and uses a larger
 * DaysBefore. Its HTML details hold a heading and paragraphs, and the plain-text form is produced
 * from them on each read by stripping tags.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.AppReleaseNews
{
    public class WidgetReplacement : NotificationBase
    {
        public override int Id => 88;
        public override string NameId => "WidgetReplacement";
        public override string NotificationDetailsLastUpdated => "12/10/2019";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.AppReleaseNews;

        // Meta Data
        public override string Name => "Widget Replacement";
        public override bool DaysBeforeIsCalculated => false;

        public override int DaysBefore => 4000;
        public override string MessageTitle => "Widget Replacement";
        public override string MessageDescription => "Missing Widget? Tap For Details";
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);

        /// <summary>
        /// The long paragraph is a single literal, so it becomes a single line in the stripped
        /// text.
        /// </summary>
        public override string NotificationDetailsHtml => "<h2>Missing Widget?</h2>\r\n" +
                                                          "<p>Due to a change with the google play store that was out of my control, you may notice that your widget is no longer displayed on your devices home screen. If this is the case for you, you can place the widget again by following the original steps that you did when you first downloaded the app. If you need a refresher you can find the instructions on the main page of the app.</p>\r\n" +
                                                          "<p>I apologize for this inconvenience.</p>\r\n" +
                                                          "<p></p>\r\n";

        public override bool ShowOnNotificationList => false;

        // Important Dates - This should really only have a few true for the app
        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;
        /// <summary>
        /// No initializer and no setter, so this and both planning-resource titles below read as
        /// null.
        /// </summary>
        public override string BookingDateTitle { get; }

        // Planning Resources
        public override bool IsPlanningResource => false;
        public override string PlanningResourceTitle { get; }
        public override string PlanningResourceSubTitle { get; }
        public override int PlanningResourceOrderId => 99;
        public override string PlanningResourceUrl => "";
    }
}
