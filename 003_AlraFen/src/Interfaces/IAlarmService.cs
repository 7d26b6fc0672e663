/*
 * Contract for scheduling three alarms: midnight days-left recalculation, notifications and
 * slideshow.
 */
namespace AlraFen.Interfaces
{
    public interface IAlarmService
    {
        void SetAlarmRecalcAndSetDaysLeftStringAtMidnight();
        void SetNotificationsAlarm();
        void SetSlideshowAlarm();
    }
}
