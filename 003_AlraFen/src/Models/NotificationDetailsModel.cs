/*
 * Holds one notification's content, delivery state and planning-resource fields, and formats two
 * display dates from them. The due date is computed on every read as the departure date stored in
 * AppSettings minus ImportantDateDaysOut, so it moves when the departure date changes; the sent
 * date formats DeliveredDate.
 */
namespace AlraFen.Models
{
    using AlraFen.Enums;
    using AlraFen.Interfaces;
    using AlraFen.ExtentionMethods;
    using System;
    using System.Collections.Generic;
    using AlraFen.Services;

    public class NotificationDetailsModel : INotification
    {
        public int Id { get; set; }

        public string Name { get; set; }
        public string NotificationDetailsLastUpdated { get; set; }
        public bool DaysBeforeIsCalculated { get; set; }
        public int DaysBefore { get; set; }

        /// <summary>
        /// For DaysBefore 3 this reads "(3 Days Before)"; a negative value shows as "(-3 Days
        /// Before)".
        /// </summary>
        public string DaysBeforeText { get => $"({DaysBefore} Days Before)"; }

        public string NameId { get; set; }
        public string MessageTitle { get; set; }
        public string MessageDescription { get; set; }
        public string NotificationDetailsText { get; set; }
        public string NotificationDetailsHtml { get; set; }
        public bool ShowOnNotificationList { get; set; }
        public bool Delivered { get; set; }
        public DateTime DeliveredDate { get; set; }
        public NotificationOwnerEnum NotificationOwner { get; set; }
        public NotificationTypeEnum NotificationType { get; set; }
        public DateTime? NotificationRemindMeLater { get; set; }

        public IList<INotification> GetNotificationList()
        {
            return new List<INotification>();
        }

        public bool IsItTimeToNotify(int notifyDaysOut)
        {
            return true;
        }

        public string DateDueOnString { get => GetFormatDateDue(); }
        public bool IsImportantDate { get; set; }
        public int ImportantDateDaysOut { get; set; }
        public string BookingDateTitle { get; set; }

        public string DateSentText { get => GetFormatDateSent(); }

        public bool IsPlanningResource { get; set; }
        public string PlanningResourceTitle { get; set; }
        public string PlanningResourceSubTitle { get; set; }
        public int PlanningResourceOrderId { get; set; }
        public string PlanningResourceUrl { get; set; }

        public string GetFormatDateDue()
        {
            // With ImportantDateDaysOut 60 the due date falls sixty days before departure; a
            // negative value moves it after departure.
            var importantDate = AppSettings.DepartureDate.AddDays(-ImportantDateDaysOut);

            // Day and month names come from the current culture because no format provider is
            // given; DisplayWithSuffix adds the suffix to the day of the month.
            var day = importantDate.ToString("ddd");
            var month = importantDate.ToString("MMMM");
            var dayOfMonth = (importantDate.Day).DisplayWithSuffix();
            var year = importantDate.Year.ToString();
            return string.Format("{0}, {1} {2}, {3}", day, month, dayOfMonth, year);
        }

        /// <summary>
        /// The MM/dd/yyyy form, e.g. "Sent On: 06/20/2024".
        /// </summary>
        public string GetFormatDateSent()
        {
            // A "/" in a custom .NET format stands for the culture's date separator, so some
            // cultures show a different separator.
            return $"Sent On: {this.DeliveredDate.ToString("MM/dd/yyyy")}";

        }
    }
}
