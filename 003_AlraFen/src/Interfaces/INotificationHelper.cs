/*
 * Notification contract covering alarm setup, building and sending notifications, toasts, resets,
 * permission requests and iOS pending-request handling. Sending is overloaded for a
 * NotificationBase or a BlogPostNotificationModel, and iOS removal accepts one identifier or an
 * array.
 */
using AlraFen.Notifications;
using AlraFen.Notifications.DWorldNotifications.BlogNews;

namespace AlraFen.Interfaces
{
    public interface INotificationHelper
    {
        void SetNotificationAndDaysLeftAlarmsDependency();
        void DebugBuildAndSendNotificationDependency(string nameId);
        void BuildAndSendNotificationDependency(NotificationBase nameId);
        void BuildAndSendNotificationDependency(BlogPostNotificationModel notification);
        void CreateFormattedToastDependency(string toastMessage);
        void DebugResetAllNotificationsDependency();
        void ResetNotificationsDependency();
        void IOSGetPendingNotificationRequestsAsyncDependency();
        void IOSRemovePendingAndDeliveredNotificationRequestsDependency(string notificationId);
        void IOSRemovePendingAndDeliveredNotificationRequestsDependency(string[] notificationIds);
        void IOSRemoveAllPendingNotificationRequestsDependency();
        void GetNotificationPermissionsDependency();
        /// <summary>
        /// Returns a synchronous bool, unlike the void permission request above.
        /// </summary>
        bool IOSNotificationPermissionsIsGrantedDependency();
    }
}
