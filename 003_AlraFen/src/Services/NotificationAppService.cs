/*
 * Chooses which notification, tip or blog-post alert the app should show next, based on the
 * current app variant, the hotel choice, the trip countdown and the per-notification delivery
 * state kept in app settings. GetNotificationList builds the candidate set for the running app,
 * and GetNotificationDetails turns that set into display models for the notification list.
 * CheckForNotifications resets the instance's time-of-day state, runs a one-time cleanup, and then
 * calls CheckIfTimeToSendNotification. That method tries each source in a fixed priority:
 * remind-me-later entries first, then notifications and tips, app release news, blog posts, and
 * free-app notifications. Delivery flags, delivered dates, reminder times and blog-post JSON are
 * all stored through AppSettingsService under keys made of a fixed prefix plus the notification
 * name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AlraFen.Enums;
using AlraFen.Interfaces;
using AlraFen.Models;
using AlraFen.Notifications;
using AlraFen.Notifications.DWorldNotifications.AppReleaseNews;
using AlraFen.Notifications.DWorldNotifications.BlogNews;
using AlraFen.Notifications.DWorldNotifications.Both;
using AlraFen.Notifications.DWorldNotifications.FreeNotification;
using AlraFen.Notifications.DWorldNotifications.OffSite;
using AlraFen.Notifications.DWorldNotifications.OnSite;


namespace AlraFen.Services
{
    /// <summary>
    /// Instances carry the time-of-day state for a single check, so CheckForNotificationsNow
    /// creates a fresh one for each call.
    /// </summary>
    public class NotificationAppService
    {
        private static readonly string TAG = "X:" + typeof(NotificationAppService).Name;

        /// <summary>
        /// Shared by every Find method in one check. Once any candidate fails ValidHours, this
        /// becomes false and each later finder stops at once. It defaults to false, so it must be
        /// set to true before the finders run, which CheckForNotifications does.
        /// </summary>
        private bool _validTimeOfDay;
        /// <summary>
        /// Set when the highest remind-me-later entry is still in the future. It makes
        /// CheckIfTimeToSendNotification skip every other source for that check.
        /// </summary>
        private bool _futureRemindMeLaterExist;

        /// <summary>
        /// Returns the candidates for the running app variant, plus the unlock entry when the app
        /// is not the full version. With a name given, the result holds only entries whose NameId
        /// matches, and it is an empty list when none do.
        /// </summary>
        public static IList<INotification> GetNotificationList(string renderNotificationName = null)
        {
            var notifications = new List<INotification>();
            // An app variant not covered by a case leaves the list empty, so only the free-app
            // unlock entry can appear.
            switch (AppSettings.CurrentAppNameEnum)
            {
                case AppNameEnum.CountdownToTheMouse:
                    notifications = GetAlraFenNotifications();
                    break;
                case AppNameEnum.CountdownToTheBeach:
                    notifications = GetBeachCountdownNotifications();
                    break;
                case AppNameEnum.CountdownToTheMouseKids:
                    notifications = GetCyteraKidsCountdownNotifications();
                    break;
                case AppNameEnum.UniversalStudiosCountdown:
                    notifications = GetUniversalStudiosCountdownNotifications();
                    break;
            }

            if (!AppSettings.FullApp)
            {
                notifications.Add(new UnlockSlideshowAndPhotos());
            }

             // Filtering happens after the unlock entry is added, so asking for that entry by name
             // still finds it in the free app.
             if (renderNotificationName != null)
            {
                return notifications.ToList().Where(a => a.NameId == renderNotificationName).ToList();
            }

            return notifications;
        }

        /// <summary>
        /// The list order matters. Later finders sort by DaysBefore, but the cutoff-date entries
        /// below are appended after the fixed set.
        /// </summary>
        private static List<INotification> GetAlraFenNotifications()
        {
            var notifications = new List<INotification>();

            notifications = new List<INotification>
            {
                 new NewFeaturePrintableLists(),

                // On Site
                new CyteraDiningReservations(),
                new CyteraDiningReservations180(),
                new CyteraDiningReservations181(),
                new CyteraDiningReservations180OffSite(), // Off Site
                new CyteraDiningReservations181OffSite(), // Off Site
                new CyteraDining(),
                new ExciteYourGoingToCytera(),
                new ExciteOnlyOneDayLeft(),
                new TipMyCyteraExperienceBoth(),
                new OnlineCheckIn(),
                new MagicalExpress(),
                new MagicalExpress20Days(),
                new CyteraPhotoPass()
            };

            // Only installs on or after a fixed cutoff date get the park-pass entry.
            if (AppSettings.AppDownloadDate >= DateTime.ParseExact("06/05/2021",
                                     "MM/dd/yyyy",
                                     CultureInfo.InvariantCulture))
            {
                notifications.Add(new CyteraParkPass());
            }

            // Only installs from before a separate cutoff date get the update notice. Later
            // installs never see it.
            if (AppSettings.AppDownloadDate < DateTime.ParseExact("04/15/2021",
                                     "MM/dd/yyyy",
                                     CultureInfo.InvariantCulture))
            {
                notifications.Add(new Update01132021());
            }

            // Keeps notifications owned by Both, plus only the owner matching the hotel choice.
            // For example, a stay at a Cytera hotel drops the OffSite dining entries.
            if (AppSettings.CyteraHotel)
            {
                notifications = notifications.Where(w => w.NotificationOwner != NotificationOwnerEnum.OffSite).ToList();
            }
            else
            {
                notifications = notifications.Where(w => w.NotificationOwner != NotificationOwnerEnum.OnSite).ToList();
            }

            return notifications;
        }

        private static List<INotification> GetBeachCountdownNotifications()
        {
            return new List<INotification>
            {
                new NewFeaturePrintableLists(),
            };
        }
        /// <summary>
        /// An empty list means the full kids app has no candidates, and the free version offers
        /// only the unlock entry.
        /// </summary>
        private static List<INotification> GetCyteraKidsCountdownNotifications()
        {
            return new List<INotification>
            {
            };
        }

        /// <summary>
        /// The update notice depends on the download date in the same way as in the main app, but
        /// with its own cutoff.
        /// </summary>
        private static List<INotification> GetUniversalStudiosCountdownNotifications()
        {
            var notifications = new List<INotification>
            {
                new NewFeaturePrintableLists(),
            };

            if (AppSettings.AppDownloadDate < DateTime.ParseExact("04/17/2021",
                 "MM/dd/yyyy",
                 CultureInfo.InvariantCulture))
            {
                notifications.Add(new Update04062021());
            }

            return notifications;
        }

        /// <summary>
        /// Builds display models for the notification list. Unlike GetNotificationList, this
        /// applies the hotel owner filter to every app variant. It then sorts by DeliveredDate,
        /// newest first, so delivered items lead.
        /// </summary>
        public static List<NotificationDetailsModel> GetNotificationDetails(string renderNotificationName = null, bool hideShowOnNotificationList = true)
        {
            var notificationDetails = new List<NotificationDetailsModel>();

            var notifications = GetNotificationList(renderNotificationName).ToList();

            // Passing false keeps entries that are hidden from the list, for example when one
            // notification is looked up by name.
            if (hideShowOnNotificationList)
            {
                notifications = notifications.Where(n => n.ShowOnNotificationList).ToList();
            }

            // Every entry must be a NotificationBase, because the foreach casts each INotification
            // to that type.
            foreach (NotificationBase notification in notifications)
            {
                var model = new NotificationDetailsModel
                {
                    NameId = notification.NameId,
                    Name = notification.Name,
                    NotificationType = notification.NotificationType,
                    NotificationOwner = notification.NotificationOwner,
                    DaysBefore = notification.DaysBefore,
                    NotificationDetailsText = notification.NotificationDetailsText,
                    NotificationDetailsHtml = notification.NotificationDetailsHtml,
                    Delivered = notification.Delivered,
                    DeliveredDate = notification.DeliveredDate,
                    NotificationDetailsLastUpdated = notification.NotificationDetailsLastUpdated,
                    ShowOnNotificationList = notification.ShowOnNotificationList,
                    MessageTitle = notification.MessageTitle,
                    MessageDescription = notification.MessageDescription,
                    DaysBeforeIsCalculated = notification.DaysBeforeIsCalculated,
                    IsImportantDate = notification.IsImportantDate,
                    BookingDateTitle = notification.BookingDateTitle,
                    IsPlanningResource = notification.IsPlanningResource,
                    PlanningResourceTitle = notification.PlanningResourceTitle,
                    PlanningResourceSubTitle = notification.PlanningResourceSubTitle,
                    PlanningResourceOrderId = notification.PlanningResourceOrderId,
                    PlanningResourceUrl = notification.PlanningResourceUrl,
                    ImportantDateDaysOut = notification.ImportantDateDaysOut,
                };

                notificationDetails.Add(model);
            }

            // Owner filter, as in GetAlraFenNotifications. Both-owned entries always stay. OffSite
            // entries drop for a hotel stay, and OnSite entries drop otherwise.
            if (AppSettings.CyteraHotel)
            {
                notificationDetails = notificationDetails.Where(w => w.NotificationOwner != NotificationOwnerEnum.OffSite).OrderByDescending(n => n.DeliveredDate).ToList();
            }
            else
            {
                notificationDetails = notificationDetails.Where(w => w.NotificationOwner != NotificationOwnerEnum.OnSite).OrderByDescending(n => n.DeliveredDate).ToList();
            }

            return notificationDetails;
        }

        /// <summary>
        /// Entry point for a background check. It returns the notification to show, or null. A blog
        /// alert, if any, comes back through the out parameter instead. Nothing runs until the
        /// first-time questions are answered.
        /// </summary>
        public INotification CheckForNotifications(out BlogPostNotificationModel blogPostNotification)
        {
            blogPostNotification = null;
            try
            {
                if (AppSettings.FirstTimeUseQuestionsAnswered)
                {
                    AppSettingsService.WriteLog("Service Start : OnStartCommand");
                    // These resets are what let the Find methods run. Without them the state from
                    // a previous check on this instance would carry over.
                    _validTimeOfDay = true;
                    _futureRemindMeLaterExist = false;

                    //cleanup notifications added prior to update 4
                    if (AppSettings.FullApp && !AppSettings.AlreadySetPastNotificationsAfterAppSettingsChange4 && AppSettings.AppDownloadDate < DateTime.ParseExact("03/01/2020",
                                                 "MM/dd/yyyy",
                                                 CultureInfo.InvariantCulture))
                    {
                        GetPastNotifications();
                        AppSettings.AlreadySetPastNotificationsAfterAppSettingsChange4 = true;
                    }

                    AppSettingsService.WriteLog("Service Stop : OnStartCommand");

                    return CheckIfTimeToSendNotification(out blogPostNotification);
                }
            }
            catch (Exception e)
            {
                // Any failure is stored under the "error" setting, and no notification is returned
                // for this check.
                AppSettingsService.SetString("error", "::::::::: OnStartCommand ::::::::::...." + e);
                return null;
            }

            return null;
        }

        /// <summary>
        /// Tries each source in priority order, and the first hit wins. A blog alert ends the
        /// method with a null return, so free notifications are not tried in that call.
        /// </summary>
        public INotification CheckIfTimeToSendNotification(out BlogPostNotificationModel blogPostNotification)
        {
            INotification notificationToSend = null;
            blogPostNotification = null;
            // Only undelivered entries are candidates for the later steps. The remind-me-later
            // step uses its own list and does not look at the Delivered flag.
            var notificationsToCheck = GetNotificationList().Where(n => !n.Delivered).ToList();

            // Any entry with a stored reminder time is included, sorted so that the highest
            // DaysBefore is checked first.
            var remindMeLaterNotifications = GetNotificationList().Where(n => n.NotificationRemindMeLater != null).OrderByDescending(o => o.DaysBefore).ToList();

            if (remindMeLaterNotifications.Any())
            {
                notificationToSend = FindRemindIn2HoursNotificationToSend(remindMeLaterNotifications);
            }

            if (!_futureRemindMeLaterExist)
            {
                // Notifications and tips are only sent in the full app. They are ordered by
                // DaysBefore, highest first, so the entry furthest from the trip is considered
                // first.
                if (notificationToSend == null && AppSettings.FullApp)
                {
                    var notificationOrTips = notificationsToCheck
                                                .Where(n => n.NotificationType == NotificationTypeEnum.Notification || n.NotificationType == NotificationTypeEnum.Tip)
                                                .OrderByDescending(o => o.DaysBefore).ToList();
                    if (notificationOrTips.Any())
                    {
                        notificationToSend = FindNotificationOrTipToSend(notificationOrTips);
                    }
                }

                if (notificationToSend == null)
                {
                    //Only send after 3 pm
                    if (DateTime.Now.TimeOfDay > new TimeSpan(15, 0, 0))
                    {
                        // Release news is not sorted, so the first undelivered entry in list order
                        // is the one returned.
                        var appReleaseNewsNotification = notificationsToCheck.Where(a => a.NotificationType == NotificationTypeEnum.AppReleaseNews).ToList();
                        if (appReleaseNewsNotification.Any())
                        {
                            notificationToSend = FindAppReleaseNewsNotificationToSend(appReleaseNewsNotification);
                        }
                    }
                }

                if (notificationToSend == null && AppSettings.SendNewBlogPostNotifications)
                {
                    var blogNewsNotifications = GetNewBlogPostNotifications();
                    // When stored blog posts exist, the method returns here even if
                    // FindBlogNewsNotificationToSend found nothing, because out-of-hours leaves
                    // the out value null.
                    if (blogNewsNotifications.Any())
                    {
                        blogPostNotification = FindBlogNewsNotificationToSend(blogNewsNotifications);
                        return null;
                    }
                }

                // Free-app notifications use the same strictly-after-15:00 local-time gate as
                // release news.
                if (notificationToSend == null && !AppSettings.FullApp)
                {
                    //Only send after 3 pm
                    if (DateTime.Now.TimeOfDay > new TimeSpan(15, 0, 0))
                    {
                        var freeNotifications = notificationsToCheck.Where(n => n.NotificationType == NotificationTypeEnum.FreeNotification)
                                                   .OrderByDescending(o => o.DaysBefore).ToList();
                        if (freeNotifications.Any())
                        {
                            notificationToSend = FindFreeNotificationToSend(freeNotifications);
                        }
                    }
                }
            }

            return notificationToSend;
        }

        /// <summary>
        /// Only the first entry in the list is ever decided. Take entries with DaysBefore 30 and
        /// 10. If the 30 entry's reminder is still in the future, the flag is set and nothing is
        /// returned. Otherwise the 30 entry is returned, and the 10 entry is never looked at.
        /// </summary>
        private INotification FindRemindIn2HoursNotificationToSend(IList<INotification> notificationsToCheck)
        {
            foreach (NotificationBase notification in notificationsToCheck)
            {
                if (notification.NotificationRemindMeLater != null && notification.NotificationRemindMeLater > DateTime.Now)
                {
                    // Do not check for any notifications if we are waiting to notifying the user.
                    _futureRemindMeLaterExist = true;
                    break;
                }
                else
                {
                    return notification;
                }
            }

            return null;
        }

        /// <summary>
        /// Walks the candidates in DaysBefore order. Types the user turned off are skipped. An
        /// entry outside its valid hours stops the whole search, and later finders in the same
        /// check stop too. The first entry whose IsItTimeToNotify holds is returned.
        /// </summary>
        private INotification FindNotificationOrTipToSend(IList<INotification> notificationsToCheck)
        {
            foreach (NotificationBase notification in notificationsToCheck)
            {
                if (!_validTimeOfDay)
                {
                    break;
                }

                if ((AppSettings.SendVacationTips == false) && (notification.NotificationType == NotificationTypeEnum.Tip))
                {
                    continue;
                }

                if ((AppSettings.SendNotifications == false) && (notification.NotificationType == NotificationTypeEnum.Notification))
                {
                    continue;
                }

                if (!notification.ValidHours())
                {
                    _validTimeOfDay = false;
                    break;
                }

                if (notification.IsItTimeToNotify(notification.DaysBefore))
                {
                    return notification;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first release-news entry if the current time passes its ValidHours. A
        /// failure there ends this search and blocks the later finders.
        /// </summary>
        private INotification FindAppReleaseNewsNotificationToSend(IList<INotification> notificationsToCheck)
        {
            foreach (NotificationBase notification in notificationsToCheck)
            {
                if (!_validTimeOfDay)
                {
                    break;
                }

                if (!notification.ValidHours())
                {
                    _validTimeOfDay = false;
                    break;
                }

                return notification;
            }

            return null;
        }

        /// <summary>
        /// Same hours gate as the other finders. The setting check repeats the caller's condition
        /// for BlogNews entries.
        /// </summary>
        private BlogPostNotificationModel FindBlogNewsNotificationToSend(List<BlogPostNotificationModel> notificationsToCheck)
        {
            foreach (var notification in notificationsToCheck)
            {
                if (!_validTimeOfDay)
                {
                    break;
                }

                if (!AppSettings.SendNewBlogPostNotifications && notification.NotificationType == NotificationTypeEnum.BlogNews)
                {
                    continue;
                }

                if (!notification.ValidHours())
                {
                    _validTimeOfDay = false;
                    break;
                }

                return notification;
            }

            return null;
        }

        /// <summary>
        /// Like FindNotificationOrTipToSend, but without the user opt-out checks. This is used only
        /// when the app is not the full version.
        /// </summary>
        private INotification FindFreeNotificationToSend(IList<INotification> notificationsToCheck)
        {
            foreach (NotificationBase notification in notificationsToCheck)
            {
                if (!_validTimeOfDay)
                {
                    break;
                }

                if (!notification.ValidHours())
                {
                    _validTimeOfDay = false;
                    break;
                }

                if (notification.IsItTimeToNotify(notification.DaysBefore))
                {
                    return notification;
                }
            }

            return null;
        }

        /// <summary>
        /// Marks as delivered every notification whose reminder point the countdown has already
        /// passed. Release news, blog and free notifications are excluded. Returns true when any
        /// entry was marked.
        /// </summary>
        public static bool GetPastNotifications()
        {
            IList<INotification> notificationsToCheck = new List<INotification>();

            // With DaysLeft at 10, an entry with DaysBefore 10 is left alone on or before
            // departure day. After departure it is caught by the >= test below.
            if (AppSettings.DepartureDate >= DateTime.Now.Date)
            {
                notificationsToCheck = GetNotificationList()
                                              .Where(n => n.DaysBefore > AppSettings.DaysLeft
                                                     && n.NotificationType != NotificationTypeEnum.AppReleaseNews
                                                     && n.NotificationType != NotificationTypeEnum.BlogNews
                                                     && n.NotificationType != NotificationTypeEnum.FreeNotification).ToList();
            }
            else
            {
                notificationsToCheck = GetNotificationList()
                                              .Where(n => n.DaysBefore >= AppSettings.DaysLeft
                                                     && n.NotificationType != NotificationTypeEnum.AppReleaseNews
                                                     && n.NotificationType != NotificationTypeEnum.BlogNews
                                                     && n.NotificationType != NotificationTypeEnum.FreeNotification).ToList();
            }

            if (notificationsToCheck.Any())
            {
                foreach (var notification in notificationsToCheck)
                {
                    SetNotificationDelivered(notification.NameId, true);
                }
            }

            return notificationsToCheck.Any();
        }

        /// <summary>
        /// Stores the delivery flag under the "NotificationDelivered" prefix plus the name. The
        /// name is a notification NameId, or a blog post title.
        /// </summary>
        public static void SetNotificationDelivered(string name, bool value)
        {
            AppSettingsService.SetBool("NotificationDelivered" + name, value);

            if (GetNotificationDeliveredDate(name).Date == DateTime.Now.Date)
            {
                SetNotificationDeliveredDate(name, DateTime.Now.Date);
            }
        }

        public static bool GetNotificationDelivered(string name) => AppSettingsService.GetBool("NotificationDelivered" + name);

        public static void SetNotificationDeliveredDate(string name, DateTime value) => AppSettingsService.SetDateTime("NotificationDeliveredDate" + name, value);

        public static DateTime GetNotificationDeliveredDate(string name) => AppSettingsService.GetDateTime("NotificationDeliveredDate" + name);

        public static void SetIOSNotificationScheduledDateTime(string name, DateTime? value) => AppSettingsService.SetNullableDateTime("ScheduledDateTime" + name, value);

        public static DateTime? GetIOSNotificationScheduledDateTime(string name) => AppSettingsService.GetNullableDateTime("ScheduledDateTime" + name);

        public static void SetNotificationRemindMeLater(string name, DateTime? value) => AppSettingsService.SetNullableDateTime("NotificationRemindMeLater" + name, value);

        public static DateTime? GetNotificationRemindMeLater(string name) => AppSettingsService.GetNullableDateTime("NotificationRemindMeLater" + name);

        /// <summary>
        /// A new instance per call starts with both state fields at their defaults, which
        /// CheckForNotifications then resets.
        /// </summary>
        public static INotification CheckForNotificationsNow(out BlogPostNotificationModel blogNotification)
        {
            blogNotification = null;
            var notificationAppService = new NotificationAppService();
            return notificationAppService.CheckForNotifications(out blogNotification);
        }

        /// <summary>
        /// Re-marks past notifications only when the departure date has changed since the last run.
        /// Otherwise it returns false and touches nothing.
        /// </summary>
        public static bool CheckForPastDueNotifications()
        {
            var data = false;

            //check for updated app settings
            if (AppSettings.DepartureDate != AppSettings.LastDateCheckedForPassedDue)
            {
                data = GetPastNotifications();
                // Remembering the date handled keeps this check from running again until the user
                // edits the departure date.
                AppSettings.LastDateCheckedForPassedDue = AppSettings.DepartureDate;
            }
            else
            {
                data = false;
            }

            return data;
        }

        /// <summary>
        /// Fetches new posts and stores each eligible one as a serialized
        /// BlogPostNotificationModel. The title is used both as its key and as its entry in the
        /// comma-joined BlogNotifications list.
        /// </summary>
        public static async void ConvertNewBlogPostsToNotifications()
        {
            if (AppSettings.IsAlraFen)
            {
                var posts = await RssService.GetNewPosts();
                if (posts != null)
                {
                    if (!AppSettings.DebugDisregardBlogDate)
                    {
                        // Unless the debug setting is on, posts must be newer than a fixed cutoff
                        // date and no older than the app's download date.
                        posts = posts.Where(w => w.PublishDate > DateTime.ParseExact("10/01/2020", "MM/dd/yyyy", CultureInfo.InvariantCulture) && w.PublishDate >= AppSettings.AppDownloadDate);
                    }

                    if (posts.Any())
                    {
                        var availablePosts = new List<string>();

                        foreach (var post in posts)
                        {
                            // Posts already viewed, already marked delivered, or whose content
                            // contains "---" are not stored.
                            if (!RssService.ViewedBlogTitles.Contains(post.Title) && !GetNotificationDelivered(post.Title) && !post.Content.Contains("---"))
                            {
                                availablePosts.Add(post.Title);
                                var notification = new BlogPostNotificationModel
                                {
                                    NameId = post.Title,
                                    Name = post.Title,
                                    MessageTitle = post.Title,
                                    MessageDescription = string.Format("{0}{1}", post.Summary?.Substring(0, Math.Min(post.Summary.Length, 100)), "...Tap To Read More"),
                                    NotificationType = NotificationTypeEnum.BlogNews,
                                    NotificationOwner = NotificationOwnerEnum.Both,
                                    PostImageByteArray = post.ImageUrl != null ? await RssService.DownloadImageAsync(post.ImageUrl) : null,
                                };

                                var serialized = Newtonsoft.Json.JsonConvert.SerializeObject(notification);
                                SetBlogPostNotification(post.Title, serialized);
                                // The getter returns a new list built from the stored string. It
                                // has to be assigned back through the setter to persist.
                                var blogNotificationList = BlogNotifications;
                                blogNotificationList.Add(post.Title);
                                BlogNotifications = blogNotificationList;
                            }
                        }

                        // Stored alerts whose titles were not collected in this pass are deleted,
                        // together with their JSON entries.
                        CleanUpOldBlogPostNotifications(availablePosts);
                    }
                }
            }
        }

        public static void CleanUpOldBlogPostNotifications(List<string> currentPosts)
        {
            // The getter hands back a separate list, so RemoveBlogPostNotification rewriting the
            // setting does not disturb this loop.
            foreach (var post in BlogNotifications)
            {
                if (!currentPosts.Contains(post))
                {
                    RemoveBlogPostNotification(post);
                }
            }
        }

        /// <summary>
        /// Backed by one string setting holding titles separated by commas. An empty or whitespace
        /// value reads as an empty list.
        /// </summary>
        public static List<string> BlogNotifications
        {
            get
            {
                var data = AppSettingsService.GetString("BlogNotifications");
                if (string.IsNullOrWhiteSpace(data))
                {
                    return new List<string>();
                }

                return data.Split(',').ToList();
            }

            set => AppSettingsService.SetString("BlogNotifications", string.Join(",", value));
        }

        public static string GetBlogPostNotification(string name) => AppSettingsService.GetString("BlogPostNotification" + name);

        public static void SetBlogPostNotification(string name, string value) => AppSettingsService.SetString("BlogPostNotification" + name, value);

        /// <summary>
        /// Removes the stored JSON first, then drops one matching title from the index list.
        /// </summary>
        public static void RemoveBlogPostNotification(string name)
        {
            AppSettingsService.RemovePreferences("BlogPostNotification" + name);
            var list = BlogNotifications;
            list.Remove(name);
            BlogNotifications = list;
        }

        /// <summary>
        /// Loads the pending blog alerts. Titles the user has already viewed are deleted from
        /// storage and skipped. Entries whose JSON is empty or whitespace are skipped without being
        /// removed.
        /// </summary>
        public static List<BlogPostNotificationModel> GetNewBlogPostNotifications()
        {
            var data = new List<BlogPostNotificationModel>();

            foreach (var blogKey in BlogNotifications)
            {
                if (RssService.ViewedBlogTitles.Contains(blogKey))
                {
                    RemoveBlogPostNotification(blogKey);
                    continue;
                }

                var blogNotification = GetBlogPostNotification(blogKey);

                if (!string.IsNullOrWhiteSpace(blogNotification))
                {
                    // Deserializes the model that ConvertNewBlogPostsToNotifications stored, image
                    // bytes included.
                    var notification = Newtonsoft.Json.JsonConvert.DeserializeObject<BlogPostNotificationModel>(blogNotification);
                    data.Add(notification);
                }
            }

            return data;
        }
    }
}
