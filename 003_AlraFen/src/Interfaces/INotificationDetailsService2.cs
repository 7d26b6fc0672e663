/*
 * Single query producing a list of NotificationDetailsModel; both arguments have defaults, so a
 * parameterless call is valid.
 */
using System.Collections.Generic;
using AlraFen.Models;

namespace AlraFen.Interfaces
{
    public interface INotificationDetailsService2
    {
        List<NotificationDetailsModel> GetNotificationDetails(string renderNotificationName = null, bool hideShowOnNotificationList = true);
    }
}
