/*
 * Supplies fixed help dialog content, with one property per topic that returns a newly built
 * HelpDetailsModel holding a title, a message and button labels. GetHelpDetails finds a topic by
 * its property name through reflection, so callers pass a string and get back either the content
 * or null.
 */
namespace AlraFen.Models
{
    using System;
    using System.Reflection;

    public class HelpModel
    {
        /// <summary>
        /// Each read builds a new object, so changing its fields does not alter what later reads
        /// return.
        /// </summary>
        public HelpDetailsModel HelpVacationReminders
        {
            get
            {
                return new HelpDetailsModel()
                {
                    Title = "Vacation Reminders",
                    Message = "Vacation reminders will send you notifications of all of the important dates for things that need to be scheduled to make your vacation a huge success, such as FastPass+ and Cytera Dining reservation booking windows.",
                    Accept = "Close",
                    Cancel = "Close",
                };
            }
        }

        public HelpDetailsModel HelpTipsAndHints
        {
            get
            {
                return new HelpDetailsModel()
                {
                    Title = "Hints and Tips",
                    Message = "These reminders will be fun and useful tips and hints to help you learn more about your upcoming Cytera World Vacation.",
                    Accept = "Close",
                    Cancel = "Close",
                };
            }
        }

        public HelpDetailsModel HelpSendNewBlogPostNotifications
        {
            get
            {
                return new HelpDetailsModel()
                {
                    Title = "New Blog Posts",
                    Message = "These will be helpful and informational notifications about your upcoming Cytera World Vacation.",
                    Accept = "Close",
                    Cancel = "Close",
                };
            }
        }

        public HelpDetailsModel HelpCyteraHotel
        {
            get
            {
                return new HelpDetailsModel()
                {
                    Title = "Staying at a Cytera Resort Hotel?",
                    Message = "Why do we need to know if you are staying at a Cytera Resort hotel? Staying at a Cytera Resort hotel offers magical extras that are included with your stay. We want to make sure you get all of the notifications and reminders so that you do not miss out on any of the extra benefits that are included with your Cytera Resort hotel stay.",
                    Accept = "Close",
                    Cancel = "Close",
                };
            }
        }

        public HelpDetailsModel HelpNeedInfoFirstUse
        {
            get
            {
                // This topic uses "OK" for both button labels where the other topics use "Close".
                return new HelpDetailsModel()
                {
                    Title = "Why you ask?",
                    Message = "We need this information so that we can give you the best experience that you can have!",
                    Accept = "OK",
                    Cancel = "OK",
                };
            }
        }

        /// <summary>
        /// Looks up a property by name through reflection, so helpId must exactly match a property
        /// name here, e.g. "HelpCyteraHotel". Renaming a property breaks callers that pass the old
        /// name.
        /// </summary>
        public static HelpDetailsModel GetHelpDetails(string helpId)
        {
            // Every failure returns null: an unknown name makes GetProperty return null so
            // GetValue throws, and a null helpId makes GetProperty itself throw.
            try
            {
                // A new HelpModel is created because the topic properties are instance members; it
                // holds no state, so any instance gives the same result.
                return (HelpDetailsModel)typeof(HelpModel).GetProperty(helpId).GetValue(new HelpModel());
            }
            catch (Exception)
            {
                // Callers must check for null before they show a dialog.
                return null;
            }
        }
    }

    /// <summary>
    /// Plain data holder for one help dialog; nothing here fills in defaults, so unset fields stay
    /// null.
    /// </summary>
    public class HelpDetailsModel
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Accept { get; set; }
        public string Cancel { get; set; }
    }
}
