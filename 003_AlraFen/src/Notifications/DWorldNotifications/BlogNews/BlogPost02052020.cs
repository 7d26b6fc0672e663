/*
 * Describes a blog-news notification as a NotificationBase subclass whose overrides return
 * constants. The detail HTML is empty, so the stripped text is empty too. Its only substantive
 * link is the planning-resource URL, even though the entry is not marked as a planning resource.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.BlogNews
{
    public class BlogPost02052020 : NotificationBase
    {
        public override int Id => 25;
        public override string NameId => "BlogPost02052020";
        public override string NotificationDetailsLastUpdated => "02/05/2020";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        /// <summary>
        /// BlogNews category, the only entry in these files with that type.
        /// </summary>
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.BlogNews;
        public override string Name => "Thunder Mountain Closing for Refurbishment";
        public override bool DaysBeforeIsCalculated => true;

        public override int DaysBefore => 2000;

        public override string MessageTitle => "Thunder Mountain Closing for Refurbishment";
        public override string MessageDescription => "Big Thunder Mountain Railroad Closing for Refurbishment during May 2020\n\nTap the notification for details!";

        /// <summary>
        /// Works on the empty HTML below, so it returns an empty string.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);

        public override string NotificationDetailsHtml => "";

        public override bool ShowOnNotificationList => true;

        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;

        /// <summary>
        /// Get-only auto-property with no initializer, so it is null.
        /// </summary>
        public override string BookingDateTitle { get; }

        /// <summary>
        /// False, yet a non-empty URL is still returned below, while the title and subtitle remain
        /// null.
        /// </summary>
        public override bool IsPlanningResource => false;
        public override string PlanningResourceTitle { get; }
        public override string PlanningResourceSubTitle { get; }
        public override int PlanningResourceOrderId => 99;
        public override string PlanningResourceUrl => "https://www.tripplanner.example/post/big-thunder-mountain-railroad-closing-for-refurbishment-in-may-2020";
    }
}
