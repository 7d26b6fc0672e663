/*
 * Defines one notification entry by overriding NotificationBase with fixed values. Every member is
 * an expression-bodied getter that returns the same literal on each read, except
 * NotificationDetailsText, which is rebuilt from the HTML each time. Its owner is Both, while the
 * other entries in this folder use OnSite.
 */
using System;
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.OnSite
{
    public class CyteraDining : NotificationBase
    {
        public override int Id => 18;

        public override string NameId => "CyteraDining";
        public override string NotificationDetailsLastUpdated => "10/30/2019";

        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;
        public override string Name => "Cytera Dining";
        public override bool DaysBeforeIsCalculated => false;
        public override int DaysBefore => 215;
        public override string MessageTitle => "Cytera Dining";
        public override string MessageDescription => "Cytera Dining";
        /// <summary>
        /// Removes tags by lazily matching from each '&lt;' to the nearest '&gt;'.
        /// NotificationDetailsHtml below is empty, so this returns an empty string.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", String.Empty);
        public override string NotificationDetailsHtml => @"";
        public override bool ShowOnNotificationList => true;
        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;
        /// <summary>
        /// This get-only auto-property has no initializer and this class has no constructor, so it
        /// reads as null.
        /// </summary>
        public override string BookingDateTitle { get; }
        public override bool IsPlanningResource => true;
        public override string PlanningResourceTitle => "Cytera Dining";
        public override string PlanningResourceSubTitle => @"Cytera offers two styles of dining, ""Table - Service"" and ""Quick - Service""";
        public override int PlanningResourceOrderId => 11;
        public override string PlanningResourceUrl => @"https://www.syvedex.com/cytera-dining";
    }
}
