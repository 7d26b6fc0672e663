/*
 * Kinds of notification, news and countdown messages, numbered 1 to 9, with no zero member.
 */
namespace AlraFen.Enums
{
    public enum NotificationTypeEnum
    {
        Notification = 1,
        Tip = 2,
        BlogNews = 3,
        PushNews = 4,
        AppReleaseNews = 5,
        FreeNotification = 6,
        Countdown = 7,
        CreateBlogPostNotifications = 8,
        BlogPost = 9
    }
}
