/*
 * Where a notification belongs: on site, off site, or both.
 */
namespace AlraFen.Enums
{
    public enum NotificationOwnerEnum
    {
        OnSite = 1,
        OffSite = 2,
        Both = 3
    }
}
