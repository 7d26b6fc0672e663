/*
 * Settings service contract: typed get and set by property name for bool, DateTime, TimeSpan and
 * string, per-name delivered flags for notifications and friendly reminders, plus operations to
 * recompute the days-left string, reset notifications, and start or immediately run notification
 * checks.
 */
using System;

namespace AlraFen.Interfaces
{
    public interface ISettingsService
    {
        void CalcAndSetDaysLeftString();
        /// <summary>
        /// Delivered flags are keyed by name; each Set pairs with the Get below it.
        /// </summary>
        void SetNotificationDelivered(String name, bool value);
        bool GetNotificationDelivered(String name);
        void SetFriendlyReminderDelivered(String name, bool value);
        bool GetFriendlyReminderDelivered(String name);
        bool GetBoolProperty(string propertyName);
        DateTime GetDateTimeProperty(string propertyName);
        TimeSpan GetTimeSpanProperty(string propertyName);
        string GetStringProperty(string propertyName);
        void SetBoolProperty(string propertyName, bool value);
        void SetDateTimeProperty(string propertyName, DateTime value);
        void SetStringProperty(string propertyName, string value);
        void SetTimeSpanProperty(string propertyName, TimeSpan value);
        void ResetNotifications();
        void RecalcAndSetDaysLeftStringAtMidnight();
        void StartNotificationService();
        void CheckForNotificationsNow();
        int GetAndroidVersion();
        void SendDebugNotificationNow(string nameId);
    }
}
