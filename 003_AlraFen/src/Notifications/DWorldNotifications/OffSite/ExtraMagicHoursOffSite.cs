/*
 * Defines the off-site entry about extra park hours as a set of fixed overrides on
 * NotificationBase, so code holding the base type can read its identity, its 68-day schedule, its
 * message text, an HTML details body and its planning-resource listing. Every member is an
 * expression-bodied getter that returns a constant, except NotificationDetailsText. That one runs
 * a regex over NotificationDetailsHtml on each read to drop the tags. The class keeps no state and
 * needs no call order. The sibling classes follow the same layout and differ only in their values.
 */
using AlraFen.Enums;
using System.Text.RegularExpressions;

namespace AlraFen.Notifications.DWorldNotifications.OffSite
{
    // 22
    public class ExtraMagicHoursOffSite : NotificationBase
    {
        /// <summary>
        /// The five classes in this folder each use a different Id (6, 7, 8, 20, 22), and each
        /// NameId equals its class name, so either value tells the entries apart.
        /// </summary>
        public override int Id => 22;
        public override string NameId => "ExtraMagicHoursOffSite";
        public override string NotificationDetailsLastUpdated => "10/30/2019";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.OffSite;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;
        public override string Name => "Extra Magic Hours Off-Site";
        /// <summary>
        /// Because DaysBeforeIsCalculated is false, DaysBefore is a plain constant. At 68 it sits
        /// between the sibling values 80 (Id 6) and 31 (Id 20).
        /// </summary>
        public override bool DaysBeforeIsCalculated => false;
        public override int DaysBefore => 68;
        public override string MessageTitle => "Extra Magic Hours Off-Site";
        public override string MessageDescription => "What Are Extra Magic Hours? Tap the notification to find out.";
        /// <summary>
        /// The lazy pattern &lt;.*?&gt; removes each span from a '&lt;' to the nearest '&gt;', so
        /// "&lt;p&gt;Hi&lt;/p&gt;" becomes "Hi". Entities such as &amp;nbsp; and &amp;reg; stay as
        /// written, because only tags are matched. '.' does not match a newline by default, so a
        /// tag broken across lines would survive. Every tag in the markup below fits on one line,
        /// so all of them are removed. The replace runs again on every read, and the text always
        /// follows whatever the HTML property returns.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);
        /// <summary>
        /// Interpolated verbatim string, so braces would need doubling. The apostrophe in
        /// "Cytera's" is fine because attribute quotes here are single and the literal ends only at
        /// a double quote.
        /// </summary>
        public override string NotificationDetailsHtml =>
            $@"<h2>What Are Extra Magic Hours?</h2>
<p>Extra Magic Hours are extended or 'extra' theme park hours for guests staying at a Cytera Resort hotel and some select non-Cytera hotels. Extra Magic Hours allow these guests to&nbsp;enjoy extra time in the parks with less crowds.&nbsp;</p>
<p>If you are a guest staying at one of the below participating hotels you may be eligible&nbsp;for Extra Magic Hours. Check with your hotel to verify as it does change periodically.&nbsp;</p>
<p>&nbsp;</p>
<p><strong>Participating Hotels:</strong></p>
<ul>
<li>
<p><a href='https://disneyworld.cytera.go.com/resorts/swan-hotel/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/resorts/swan-hotel/' data-type='external'>Walt Cytera World Swan Hotel</a></p>
</li>
<li>
<p><a href='https://disneyworld.cytera.go.com/resorts/dolphin-hotel/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/resorts/dolphin-hotel/' data-type='external'>Walt Cytera World Dolphin Hotel</a></p>
</li>
<li>
<p><a href='http://www.shadesofgreen.org/' target='_blank' rel='noopener undefined' data-content='http://www.shadesofgreen.org/' data-type='external'>Shades of Green&reg; Resort</a></p>
</li>
<li>
<p><a href='https://disneyworld.cytera.go.com/resorts/more/four-seasons/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/resorts/more/four-seasons/' data-type='external'>Four Seasons Resort Orlando</a></p>
</li>
<li>
<p><a href='https://disneyworld.cytera.go.com/resorts/more/hilton-orlando-bonnet-creek/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/resorts/more/hilton-orlando-bonnet-creek/' data-type='external'>Hilton Orlando Bonnet Creek</a></p>
</li>
<li>
<p><a href='https://disneyworld.cytera.go.com/resorts/more/waldorf-astoria-orlando/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/resorts/more/waldorf-astoria-orlando/' data-type='external'>Waldorf Astoria Orlando</a></p>
</li>
</ul>
<p>&nbsp;</p>
<p><strong>Cytera Springs Resort Hotels:&nbsp;(through December 31, 2020)</strong></p>
<ul>
<li>
<p>Wyndham Lake Buena Vista</p>
</li>
<li>
<p>Holiday Inn Orlando</p>
</li>
<li>
<p>DoubleTree Suits by Hilton Orlando</p>
</li>
<li>
<p>BResort &amp; Spa Lake Buena</p>
</li>
<li>
<p>Hilton Orlando Buena Vista Palace</p>
</li>
<li>
<p>Hilton Orlando Lake Buena Vista</p>
</li>
<li>
<p>Wyndham Garden Lake Buena Vista</p>
</li>
<li>
<p>Best Western Lake Buena Vista</p>
</li>
</ul>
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
<p>You must have valid theme park admission and resort ID for entrance</p>
</li>
</ul>
<p>&nbsp;</p>
<p><strong>Links to more information about Extra Magic Hours</strong></p>
<ul>
<li>
<p><a href='https://disneyworld.cytera.go.com/guest-services/extra-magic-hours/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/guest-services/extra-magic-hours/' data-type='external'>Extra Magic Hours</a></p>
</li>
</ul>
";
        /// <summary>
        /// The entry appears on the notification list.
        /// </summary>
        public override bool ShowOnNotificationList => true;
        /// <summary>
        /// The three booking-date properties are left at false, 0 and an empty string. Compare the
        /// 30-day booking reminder (Id 6), the only class here that fills all three.
        /// </summary>
        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;
        public override string BookingDateTitle => "";
        /// <summary>
        /// IsPlanningResource is true, so the title, subtitle, order and URL below are filled.
        /// Order 17 is the highest position among the listed resources in these classes (2, 3, 17).
        /// </summary>
        public override bool IsPlanningResource => true;
        public override string PlanningResourceTitle => "Extra Magic Hours Off-Site";
        public override string PlanningResourceSubTitle => "What Are Extra Magic Hours?";
        public override int PlanningResourceOrderId => 17;
        /// <summary>
        /// This link is separate from the links inside the HTML body; nothing here derives one from
        /// the other.
        /// </summary>
        public override string PlanningResourceUrl => "https://www.syvedex.com/off-site-extra-magic-hours";
    }
}
