/*
 * Supplies a constant on-site notification and planning-resource entry whose HTML body explains
 * extended park hours for resort guests. Every member is a fixed override of NotificationBase.
 * NotificationDetailsText is recomputed from NotificationDetailsHtml by tag stripping on each
 * read. The short MessageDescription directs the user to the longer details, and the
 * planning-resource title and subtitle reuse the same heading.
 */
namespace AlraFen.Notifications.DWorldNotifications.OnSite
{
    public class ExtraMagicHours : NotificationBase
    {
        public override int Id
        {
            get
            {
                return 22;
            }
        }
        public override string NameId
        {
            get
            {
                // Literal copy of the class name; it is not kept in step with a rename.
                return "ExtraMagicHours";
            }
        }

        public override string NotificationDetailsLastUpdated
        {
            get
            {
                // Kept in step only by hand with the last-updated paragraph inside
                // NotificationDetailsHtml; no code links the two.
                return "10/30/2019";
            }
        }
        public override Enums.NotificationOwnerEnum NotificationOwner
        {
            get
            {
                // OnSite only, unlike the other entries in the OnSite namespace here, which report
                // Both.
                return Enums.NotificationOwnerEnum.OnSite;
            }
        }
        public override Enums.NotificationTypeEnum NotificationType
        {
            get
            {
                return Enums.NotificationTypeEnum.Notification;
            }
        }
        public override string Name
        {
            get
            {
                return "Extra Magic Hours";
            }
        }
        public override bool DaysBeforeIsCalculated
        {
            get
            {
                return false;
            }
        }
        public override int DaysBefore
        {
            get
            {
                return 68;
            }
        }
        public override string MessageTitle
        {
            get
            {
                return "Extra Magic Hours";
            }
        }
        public override string MessageDescription
        {
            get
            {
                // The message only repeats the heading question and points the user to the longer
                // details.
                return "What Are Extra Magic Hours? Tap the notification to find out.";
            }
        }
        public override string NotificationDetailsText
        {
            get
            {
                // Same lazy tag strip as the other entries; the &nbsp; entities and the blank
                // paragraphs in the HTML remain as literal text.
                return System.Text.RegularExpressions.Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);
            }
        }
        public override string NotificationDetailsHtml
        {
            get
            {
                // A verbatim string, so attribute values use single quotes and each source line
                // break is kept as a newline. The closing quote sits on its own line, so both the
                // HTML and the stripped text end with a trailing newline. One paragraph links to
                // an off-site page on the same site as PlanningResourceUrl.
                return @"<h2>What Are Extra Magic Hours?</h2>
<p>Extra Magic Hours are extended theme park hours for guests staying at a Cytera Resort hotel and some select&nbsp;<a href='https://www.syvedex.com/off-site-extra-magic-hours' target='_self'>non-Cytera hotels</a>. Extra Magic Hours allow these guests to&nbsp;enjoy extra time in the parks with less crowds.​</p>
<p>&nbsp;</p>
<p><strong>How it works</strong></p>
<ul>
<li>
<p>Extra Magic Hours are a free perk</p>
</li>
</ul>
<ul>
<li>
<p>On select days guests can enter a park one hour early or stay in a park up to two hours later than normal park operating hours (longer than the general public).&nbsp;</p>
</li>
</ul>
<ul>
<li>
<p>Each day at least 1 of the 4 theme parks will offer Extra Magic Hours before or after regular&nbsp;park operating hours.</p>
</li>
</ul>
<ul>
<li>
<p>You can view Cytera's theme park schedule and operating hours&nbsp;<a href='https://disneyworld.cytera.go.com/calendars/five-day/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/calendars/five-day/' data-type='external'>here</a>. Extra Magic Hours can get added to the schedule at the last minute so always check when your there to see if more hours have been added.</p>
</li>
</ul>
<ul>
<li>
<p>Most attractions are open during Extra Magic Hours but not all. See the list of attractions that are open&nbsp;<a href='https://www.syvedex.com/extra-magic-hour-attractions' target='_self'>here</a>.</p>
</li>
</ul>
<ul>
<li>
<p>Valid theme park admission required.</p>
</li>
</ul>
<p>&nbsp;</p>
<p><strong>Last Updated 10/30/2019</strong></p>
<ul>
<li>
<p><a href='https://disneyworld.cytera.go.com/guest-services/extra-magic-hours/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/guest-services/extra-magic-hours/' data-type='external'>Extra Magic Hours</a></p>
</li>
</ul>
";
            }
        }
        public override bool ShowOnNotificationList
        {
            get
            {
                // Listed as a notification and also flagged as a planning resource below.
                return true;
            }
        }
        public override bool IsImportantDate
        {
            get
            {
                return false;
            }
        }
        public override int ImportantDateDaysOut
        {
            get
            {
                return 0;
            }
        }
        public override string BookingDateTitle
        {
            get
            {
                // Empty string rather than null, unlike the unset BookingDateTitle in
                // CyteraPhotoPass.
                return "";
            }
        }
        public override bool IsPlanningResource
        {
            get
            {
                // True, so the title, subtitle, order and URL below all carry values.
                return true;
            }
        }
        public override string PlanningResourceTitle
        {
            get
            {
                return "Extra Magic Hours";
            }
        }
        public override string PlanningResourceSubTitle
        {
            get
            {
                // Same text as the h2 heading at the top of NotificationDetailsHtml.
                return "What Are Extra Magic Hours?";
            }
        }
        public override int PlanningResourceOrderId
        {
            get
            {
                // Falls between the 10 in CyteraPhotoPass and the 19 in SpecialEventTickets.
                return 17;
            }
        }
        public override string PlanningResourceUrl
        {
            get
            {
                // Another page on the same site as the off-site link inside the HTML body.
                return "https://www.syvedex.com/extra-magic-hours";
            }
        }
    }
}
