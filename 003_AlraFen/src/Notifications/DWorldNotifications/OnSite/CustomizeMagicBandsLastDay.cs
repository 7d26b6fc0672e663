/*
 * Holds two fixed-day on-site notifications leading up to the 11-day mark that CustomizeMagicBands
 * flags as important: CustomizeMagicBandsDayBefore at 12 days before departure and
 * CustomizeMagicBands11 at 11. Neither is an important date or a planning resource. Each keeps its
 * delivered and reminder state in NotificationBase under its own NameId.
 */
using System;
using AlraFen.Models;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.OnSite
{
    public class CustomizeMagicBands11 : NotificationBase
    {

        public override int Id => 10;
        public override string NameId => "CustomizeMagicBands11";
        public override string NotificationDetailsLastUpdated => "2/23/2019";


        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.OnSite;

        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;

        public override string Name => "Customize MagicBands";

        public override bool DaysBeforeIsCalculated => false;

        /// <summary>
        /// The fixed 11 equals the ImportantDateDaysOut of CustomizeMagicBands, so this delivers on
        /// the day that class marks as the deadline. DeliveredDate becomes departure minus 11 days.
        /// </summary>
        public override int DaysBefore => 11;

        public override string MessageTitle => "Today is the last day to customize your MagicBand.";

        public override string MessageDescription => "If you have not done so already log into your My Cytera Experience account and do so now.";

        /// <summary>
        /// Recomputed on each read by removing every tag from NotificationDetailsHtml. With the
        /// empty HTML here, it yields an empty string.
        /// </summary>
        public override string NotificationDetailsText => System.Text.RegularExpressions.Regex.Replace(this.NotificationDetailsHtml, "<.*?>", String.Empty);

        public override string NotificationDetailsHtml => @"";

        public override bool ShowOnNotificationList { get => true; }

        public override bool IsImportantDate => false;

        public override int ImportantDateDaysOut => 0;

        public override string BookingDateTitle => null;

        public override bool IsPlanningResource => false;

        public override string PlanningResourceTitle => null;

        public override string PlanningResourceSubTitle => null;

        public override int PlanningResourceOrderId => 99;

        public override string PlanningResourceUrl => "https://www.tripplanner.example/on-site-magicbands";

    }


    public class CustomizeMagicBandsDayBefore : NotificationBase
    {
        public override int Id => 21;

        /// <summary>
        /// NameId is the key NotificationBase passes to NotificationAppService for delivered,
        /// remind-later and iOS schedule state. It must differ from the NameId of
        /// CustomizeMagicBands11, or the two would share that state.
        /// </summary>
        public override string NameId => "CustomizeMagicBandsDayBefore";

        public override string NotificationDetailsLastUpdated => "10/30/2019";

        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.OnSite;

        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Tip;

        public override string Name => "Tomorrow is the last day to customize your magic band";

        public override bool DaysBeforeIsCalculated => false;

        /// <summary>
        /// 12 is one more than the 11 of CustomizeMagicBands11. That puts this message on the day
        /// before it and matches the "tomorrow" wording. Changing either number breaks that
        /// pairing.
        /// </summary>
        public override int DaysBefore => 12;

        public override string MessageTitle => "Tomorrow is the last day to customize your magic band";

        public override string MessageDescription => "If you do not customize by tomorrow you will not be able to have the MagicBand shipped to you.";

        public override string NotificationDetailsText => System.Text.RegularExpressions.Regex.Replace(this.NotificationDetailsHtml, "<.*?>", String.Empty);

        public override string NotificationDetailsHtml => @"";

        public override bool ShowOnNotificationList => true;

        public override bool IsImportantDate => false;

        public override int ImportantDateDaysOut => 0;

        public override string BookingDateTitle => "";

        public override bool IsPlanningResource => false;

        public override string PlanningResourceTitle => "";

        public override string PlanningResourceSubTitle => null;

        public override int PlanningResourceOrderId => 0;

        public override string PlanningResourceUrl => "https://www.tripplanner.example/magicbands";
    }
}
