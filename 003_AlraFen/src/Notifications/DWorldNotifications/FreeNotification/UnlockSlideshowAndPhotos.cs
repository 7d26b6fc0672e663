/*
 * Defines a free-unlock notification as a NotificationBase subclass whose overrides are constants,
 * apart from DaysBefore, which calls the inherited helper with 7 on every read. The detail HTML
 * has one heading and two paragraphs, and the plain text is derived from it by deleting tags. The
 * entry is flagged off the notification list and is not a planning resource.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.FreeNotification
{
    public class UnlockSlideshowAndPhotos : NotificationBase
    {
        public override int Id => 18;
        public override string NameId => "UnlockSlideshowAndPhotos";
        public override string NotificationDetailsLastUpdated => "11/11/2019";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        /// <summary>
        /// FreeNotification category, the only entry in these files with that type.
        /// </summary>
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.FreeNotification;
        public override string Name => "Slideshow And Photos";
        public override bool DaysBeforeIsCalculated => true;

        /// <summary>
        /// Evaluated on each access, so the result can change between reads whenever the helper's
        /// inputs change.
        /// </summary>
        public override int DaysBefore => CalculateDaysAfterDateSet(7);

        public override string MessageTitle => "Unlock Slideshow And Photos For FREE!";
        public override string MessageDescription => "You can now unlock the Slideshow feature and Photos for free!\n\nTap the notification to see how!";

        /// <summary>
        /// Only angle-bracket tags are removed, so the parentheses in "(Set Image)" survive into
        /// the plain text, as do the line breaks between the three lines.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);

        public override string NotificationDetailsHtml => @"<h2>Unlock the Slideshow and Photos for Free!</h2>
<p>You can now unlock the Slideshow and Photos for free by watching a few short videos.</p>
<p>Go to the (Set Image) page, click on a locked photo or try to turn on the Slideshow feature and the offer will appear.</p>
";
        /// <summary>
        /// False, so it shares the list flag of the countdown entries.
        /// </summary>
        public override bool ShowOnNotificationList => false;

        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;

        /// <summary>
        /// Get-only auto-property never assigned, so it is null.
        /// </summary>
        public override string BookingDateTitle { get; }

        public override bool IsPlanningResource => false;
        public override string PlanningResourceTitle { get; }
        public override string PlanningResourceSubTitle { get; }
        public override int PlanningResourceOrderId => 99;
        /// <summary>
        /// Empty string, consistent with IsPlanningResource being false.
        /// </summary>
        public override string PlanningResourceUrl => "";
    }
}
