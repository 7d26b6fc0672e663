/*
 * Base class for the notification types above. Subclasses supply constant content and timing, and
 * this class turns those into dates, timing checks and persisted state. Remind-later, delivered
 * and iOS schedule flags live in NotificationAppService under NameId. Dates derive from
 * AppSettings.DepartureDate minus DaysBefore.
 */
using System;
using System.Collections.Generic;
using AlraFen.Enums;
using AlraFen.ExtentionMethods;
using AlraFen.Interfaces;
using AlraFen.Models;
using AlraFen.Services;

namespace AlraFen.Notifications
{
    public abstract class NotificationBase : INotification
    {
        public abstract int Id { get; }
        public abstract string NameId { get; }

        public abstract NotificationTypeEnum NotificationType { get; }
        public abstract NotificationOwnerEnum NotificationOwner { get; }
        public abstract string Name { get; }
        public abstract bool DaysBeforeIsCalculated { get; }
        public abstract int DaysBefore { get; }
        public abstract string MessageTitle { get; }
        public abstract string MessageDescription { get; }

        public abstract string NotificationDetailsText { get; }
        public abstract string NotificationDetailsHtml { get; }
        public abstract string NotificationDetailsLastUpdated { get; }

        public abstract bool ShowOnNotificationList { get; }

        public abstract bool IsImportantDate { get; }
        public abstract int ImportantDateDaysOut { get; }
        public abstract string BookingDateTitle { get; }

        public abstract bool IsPlanningResource { get; }
        public abstract string PlanningResourceTitle { get; }
        public abstract string PlanningResourceSubTitle { get; }
        public abstract int PlanningResourceOrderId { get; }
        public abstract string PlanningResourceUrl { get; }

        /// <summary>
        /// These properties have no backing fields. Each get and set goes through
        /// NotificationAppService with NameId as the key, so two instances of one class see the
        /// same values.
        /// </summary>
        public DateTime? NotificationRemindMeLater { get => NotificationAppService.GetNotificationRemindMeLater(this.NameId); set => NotificationAppService.SetNotificationRemindMeLater(this.NameId, value); }
        public bool Delivered { get => NotificationAppService.GetNotificationDelivered(this.NameId); set => NotificationAppService.SetNotificationDelivered(this.NameId, value); }
        public virtual DateTime DeliveredDate { 
            get
            { 
                // News-type notifications have no departure-relative day, so they read their
                // stored date. Other types compute departure minus DaysBefore at midnight;
                // DaysBefore 60 gives the day 60 days before departure.
                if (NotificationType == NotificationTypeEnum.AppReleaseNews || NotificationType == NotificationTypeEnum.BlogNews)
                {
                    return NotificationAppService.GetNotificationDeliveredDate(this.NameId);
                }
                else
                {
                    return AppSettings.DepartureDate.AddDays((DaysBefore * -1)).Date;
                }
            }
            set
            {

            }
        }
        public DateTime? IOSScheduledDateTime { get => NotificationAppService.GetIOSNotificationScheduledDateTime(this.NameId); set => NotificationAppService.SetIOSNotificationScheduledDateTime(this.NameId, value); }
       
     
        public bool IsItTimeToNotify(int notifyDaysOut)
        {
            // Returns true only when DaysLeft is at or below notifyDaysOut (for example 59 ≤ 60),
            // the first-use questions are answered, and ValidHours allows the current local time.
            return (AppSettings.DaysLeft <= notifyDaysOut && AppSettings.FirstTimeUseQuestionsAnswered && ValidHours());
        }

        public bool ValidHours()
        {
            var noNotifyStart = AppSettings.NoNotifyStart;
            var noNotifyFinish = AppSettings.NoNotifyFinish;
            var TimeNow = DateTime.Now.TimeOfDay;

            // When start is before finish, the quiet window lies within one day: 13:00–15:00
            // blocks 13:00 through 15:00 inclusive. Otherwise the window wraps midnight:
            // 22:00–07:00 allows only times strictly between 07:00 and 22:00. Equal start and
            // finish block only that exact instant.
            if (noNotifyStart < noNotifyFinish)
            {
                return !(noNotifyStart <= TimeNow && TimeNow <= noNotifyFinish);
            }
            else
            {
                return (noNotifyFinish < TimeNow && TimeNow < noNotifyStart) || (noNotifyStart == noNotifyFinish && TimeNow != noNotifyStart);
            }
        }

        public IList<INotification> GetNotificationList() { return NotificationAppService.GetNotificationList(); }

        public int CalculateDaysAfterDateSet(int daysAfterToSend) {

            // Takes the days from setting the departure date to departure, minus daysAfterToSend,
            // floored at 10. A gap of 40 with 10 gives 30; a gap of 18 gives 8, raised to 10. A
            // negative gap also ends at 10.
            var daysAfterDateSet = (AppSettings.DepartureDate.Date - AppSettings.DepartureDateSetDate.Date).Days - daysAfterToSend;

            if (daysAfterDateSet < 10) { return 10;  }
            else
            {
                return daysAfterDateSet;
            }
        }

        public string DateDueOnString { get; }

        public string GetFormatDateDue()
        {
            // Uses the same day as the computed DeliveredDate. It is formatted as weekday, full
            // month name, day passed through DisplayWithSuffix, and year. DayOfWeek.ToString()
            // yields the enum name whatever the culture, while "MMMM" follows the current culture.
            var dateDue = AppSettings.DepartureDate.AddDays(-this.DaysBefore).Date;
            var dayOfWeek = dateDue.DayOfWeek.ToString();
            var monthName = dateDue.ToString("MMMM");
            var day = dateDue.Day.DisplayWithSuffix();
            var year = dateDue.Year.ToString();
            return $"{dayOfWeek}, {monthName} {day}, {year}";
        }
    }
}
