/*
 * Describes the notification for the opening of a booking window, as fixed overrides of
 * NotificationBase. It supplies scheduling numbers, message text, an HTML body and
 * planning-resource fields. NotificationDetailsText is the only computed member: it strips the
 * tags from the HTML body on every read. The entry is an ordinary Notification owned by OnSite and
 * shown on the notification list. It is neither an important date nor a planning resource.
 */
using System;
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.OnSite
{
    public class FastPassBookingWindowIsOpen : NotificationBase
    {
        /// <summary>
        /// Each entry in this folder has its own Id (14, 15, 16, 17, 18, 23), so a new entry needs
        /// a value not already taken.
        /// </summary>
        public override int Id => 14;

        public override string NameId => "FastPassBookingWindowIsOpen";
        public override string NotificationDetailsLastUpdated => "10/30/2019";

        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.OnSite;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;
        /// <summary>
        /// The Name literal ends with a trailing space that MessageTitle lacks, so the two strings
        /// do not compare equal.
        /// </summary>
        public override string Name => "Your FastPass+ booking window is open! ";
        public override bool DaysBeforeIsCalculated => false;
        /// <summary>
        /// DaysBeforeIsCalculated is false, and this literal 60 matches the figure written into
        /// BookingDateTitle and the HTML text. Changing it does not update those strings.
        /// </summary>
        public override int DaysBefore => 60;
        public override string MessageTitle => "Your FastPass+ booking window is open!";
        public override string MessageDescription => "Today is the day you can start making your FastPass+ selections. Log on to your My Cytera Experience to schedule.";
        /// <summary>
        /// The lazy pattern removes each tag on its own, so '&lt;li&gt;' and '&lt;/p&gt;' vanish
        /// while the words between them stay. Entities such as &amp;nbsp; and &amp;amp; and the
        /// line breaks of the verbatim string remain in the result.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", String.Empty);
        /// <summary>
        /// This is a verbatim string. Its attributes use single quotes, so no doubled double quotes
        /// are needed inside it.
        /// </summary>
        public override string NotificationDetailsHtml => @"<h2>Today is the day you can start making your FastPass+ selections!</h2>
<p>Starting at 7 a.m. Eastern time you can start making FastPass+ selections for the entire length of your stay. Guests staying at a Cytera Resort hotel can make their FastPass+ selections up to 60 days prior to check-in.</p>
<ul>
<li>
<p>You will need to have valid theme park tickets purchased and linked to your&nbsp;<a href='https://disneyworld.cytera.go.com/plan/my-cytera-experience/?ef_id=Cj0KCQjw6eTtBRDdARIsANZWjYbMrhCrh73GV5QrwjahyQyN8my_zWF5tHKdpiqnjwxh-9aHCzjlK1QaAj0AEALw_wcB:G:s&amp;s_kwcid=AL!5060!3!253183292768!e!!g!!my%20disney%20experience&amp;CMP=KNC-FY20_WDW_TRA_DOM-EXCFL_W365_SCP_MYDX_MDX_Exact|G|5201013.RR.AM.01.01|MWNOQXO|BR|253183292768&amp;keyword_id=kwd-50604197964|dc|my%20disney%20experience|253183292768|e|5060:3|&amp;gclid=Cj0KCQjw6eTtBRDdARIsANZWjYbMrhCrh73GV5QrwjahyQyN8my_zWF5tHKdpiqnjwxh-9aHCzjlK1QaAj0AEALw_wcB' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/plan/my-cytera-experience/?ef_id=Cj0KCQjw6eTtBRDdARIsANZWjYbMrhCrh73GV5QrwjahyQyN8my_zWF5tHKdpiqnjwxh-9aHCzjlK1QaAj0AEALw_wcB:G:s&amp;s_kwcid=AL!5060!3!253183292768!e!!g!!my%20disney%20experience&amp;CMP=KNC-FY20_WDW_TRA_DOM-EXCFL_W365_SCP_MYDX_MDX_Exact|G|5201013.RR.AM.01.01|MWNOQXO|BR|253183292768&amp;keyword_id=kwd-50604197964|dc|my%20disney%20experience|253183292768|e|5060:3|&amp;gclid=Cj0KCQjw6eTtBRDdARIsANZWjYbMrhCrh73GV5QrwjahyQyN8my_zWF5tHKdpiqnjwxh-9aHCzjlK1QaAj0AEALw_wcB' data-type='external'>My Cytera Experience</a>&nbsp;account to be able to make your selections.</p>
</li>
</ul>
<ul>
<li>
<p>You can select up to 3 FastPass+ selections per day in advance either online at My Cytera Experience or by using the My Cytera Experience mobile app.</p>
</li>
</ul>
<ul>
<li>
<p>All 3 advanced FastPass+ selections must be made in the same park.</p>
</li>
</ul>
<p><strong>Hints</strong></p>
<p>If you do not see FastPass+ availability for your desired attractions, keep checking. Availability does open up as other people's plans change.</p>
<p>Made your 3 FastPass+&nbsp;selections for a park and then decide&nbsp;to visit a different park that day? No problem you can change your selections to another park using My Cytera Experience or the mobile app.</p>
<p>Learn more about&nbsp;<a href='https://www.syvedex.com/fastpass' target='_self'>FastPass+</a></p>
<p>Last Updated 10/25/2019</p>
<p>Links to more information about FastPass+</p>
<ul>
<li>
<p><a href='https://disneyworld.cytera.go.com/plan/my-cytera-experience/fastpass-plus/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/plan/my-cytera-experience/fastpass-plus/' data-type='external'>FastPass+ General Information</a></p>
</li>
</ul>
<ul>
<li>
<p><a href='https://disneyworld.cytera.go.com/plan/my-cytera-experience/fastpass-plus/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/plan/my-cytera-experience/fastpass-plus/' data-type='external'>FastPass+ Frequently Asked Questions</a></p>
</li>
</ul>
";
        public override bool ShowOnNotificationList => true;
        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;
        /// <summary>
        /// In this regular string '\n' is a real newline, which puts the title on two lines.
        /// </summary>
        public override string BookingDateTitle => "FastPass+ Booking Opens\n(60 days out)";
        public override bool IsPlanningResource => false;
        /// <summary>
        /// Both titles are get-only auto-properties with no initializer, so they read as null. That
        /// fits IsPlanningResource being false.
        /// </summary>
        public override string PlanningResourceTitle { get; }
        public override string PlanningResourceSubTitle { get; }
        /// <summary>
        /// Order 99 and a URL are still supplied, although this entry is not flagged as a planning
        /// resource.
        /// </summary>
        public override int PlanningResourceOrderId => 99;
        public override string PlanningResourceUrl => "https://www.syvedex.com/on-site-day-of-fastpass";
    }
}
