/*
 * Describes one app-release-news notification through fixed overrides of NotificationBase,
 * carrying only a title and a message with no HTML details. Because the HTML is empty, the
 * tag-stripped text is empty too. The bare-getter title members return null since nothing assigns
 * them.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.AppReleaseNews
{
    public class Update11112019 : NotificationBase
    {
        public override int Id => 21;
        public override string NameId => "Update11112019";
        public override string NotificationDetailsLastUpdated => "11/11/2019";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.AppReleaseNews;

        // Meta Data
        public override string Name => "New Pictures!";
        public override bool DaysBeforeIsCalculated => true;

        public override int DaysBefore => 2000;
        public override string MessageTitle => "New Pictures!";
        /// <summary>
        /// The "\n\n" puts a blank line between the two sentences of the description string.
        /// </summary>
        public override string MessageDescription => "New Pictures Have Been Added!\n\nTap the notification to see!";
        /// <summary>
        /// With the empty HTML below, the replacement finds no tags and returns an empty string,
        /// not null.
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
