/*
 * Mostly read-only view of one notification: identity, owner and type, message title and
 * description, details as text or HTML, due-date formatting and planning-resource data. Only the
 * remind-me-later time and the delivery flag and date are settable, so consumers can record
 * delivery state without altering content. GetNotificationList returns items of this same
 * interface type.
 */
using System;
using System.Collections.Generic;
using AlraFen.Enums;

namespace AlraFen.Interfaces
{
    public interface INotification
    {
        int Id { get; }
        string NameId { get; }
        string NotificationDetailsLastUpdated { get; }
        NotificationOwnerEnum NotificationOwner { get; }
        NotificationTypeEnum NotificationType { get; }
        string Name { get; }
        bool DaysBeforeIsCalculated { get; }
        int DaysBefore { get; }
        string MessageTitle { get; }
        string MessageDescription { get; }
        string NotificationDetailsText { get; }
        string NotificationDetailsHtml { get; }
        /// <summary>
        /// Nullable, so null stands for no remind-me-later time being set.
        /// </summary>
        DateTime? NotificationRemindMeLater { get; set; }
        bool Delivered { get; set; }
        DateTime DeliveredDate { get; set; }
        bool ShowOnNotificationList { get; }
        string DateDueOnString { get; }
        bool IsImportantDate { get; }

        string BookingDateTitle { get; }

        bool IsPlanningResource { get; }
        string PlanningResourceTitle { get; }
        int PlanningResourceOrderId { get; }
        string PlanningResourceUrl { get; }
        
        string GetFormatDateDue();
        /// <summary>
        /// Takes a count of days out and answers with a bool whether the notification is due.
        /// </summary>
        bool IsItTimeToNotify(int notifyDaysOut);
        IList<INotification> GetNotificationList();
    }
}
