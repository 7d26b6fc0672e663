/*
 * Mutable data holder for a blog-post notification. Its one method reports whether the current
 * local time falls outside the configured quiet window.
 */
using System;
using AlraFen.Enums;
using AlraFen.Models;

namespace AlraFen.Notifications.DWorldNotifications.BlogNews
{
    public class BlogPostNotificationModel
    {
        public int Id { get; set; }
        public string NameId { get; set; }
        public string NotificationDetailsLastUpdated { get; set; }
        public NotificationOwnerEnum NotificationOwner { get; set; }
        public NotificationTypeEnum NotificationType { get; set; }
        public string Name { get; set; }
        public string MessageTitle { get; set; }
        public string MessageDescription { get; set; }
        public byte[] PostImageByteArray { get; set; }

        /// <summary>
        /// Returns true when the local time is outside the NoNotifyStart to NoNotifyFinish window.
        /// If start equals finish, neither branch can hold, so it returns false at every time.
        /// </summary>
        public bool ValidHours()
        {
            var start = AppSettings.NoNotifyStart;
            var finish = AppSettings.NoNotifyFinish;
            var now = DateTime.Now.TimeOfDay;

            // Same-day window with inclusive ends: start 09:00 and finish 17:00 give false at
            // 17:00 and true at 17:01. Otherwise the window wraps midnight: start 22:00 and finish
            // 07:00 give true at 12:00 and false at 23:00.
            if (start < finish)
                return !(start <= now && now <= finish);
            return finish < now && now < start;
        }
    }
}
