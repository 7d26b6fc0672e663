/*
 * Defines an entry about a transfer and luggage service by overriding NotificationBase with
 * constants. The entry is an OnSite Notification that is listed and flagged as a planning
 * resource. It carries its text in MessageTitle and MessageDescription and leaves the HTML body
 * empty.
 */
using System;
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.OnSite
{
    public class MagicalExpress : NotificationBase
    {
        public override int Id => 15;

        public override string NameId => "MagicalExpress";
        public override string NotificationDetailsLastUpdated => "10/30/2019";

        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.OnSite;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;
        public override string Name => "Magical Express";
        public override bool DaysBeforeIsCalculated => false;
        /// <summary>
        /// This is a fixed count of 75, since DaysBeforeIsCalculated is false. MagicalExpress20Days
        /// uses 20 for its follow-up message.
        /// </summary>
        public override int DaysBefore => 75;
        public override string MessageTitle => "Flying to Cytera?";
        public override string MessageDescription => "If flying into Orlando International Airport you can utilize Cytera's Complementary motorcoach and luggage delivery service.";
        /// <summary>
        /// The HTML below is empty, so the stripped text is empty as well.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", String.Empty);
        public override string NotificationDetailsHtml => @"";
        public override bool ShowOnNotificationList => true;
        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;
        /// <summary>
        /// This has no initializer, so it reads as null.
        /// </summary>
        public override string BookingDateTitle { get; }
        public override bool IsPlanningResource => true;
        public override string PlanningResourceTitle => @"Cytera’s Magical Express";
        public override string PlanningResourceSubTitle => @"What is Cytera's Magical Express?";
        /// <summary>
        /// Planning-resource order values in this folder are 5 for the dining plan tip, 6 here, 7
        /// for online check-in and 11 for dining.
        /// </summary>
        public override int PlanningResourceOrderId => 6;
        public override string PlanningResourceUrl => @"https://www.syvedex.com/disneys-magical-express";
    }
}
