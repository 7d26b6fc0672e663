/*
 * Defines the off-site notice for the day the booking window opens, as constant overrides on
 * NotificationBase. DaysBefore is 30: one day after Id 20's 31 and equal to Id 6's
 * ImportantDateDaysOut. Its HTML body is an interpolated verbatim string, and
 * NotificationDetailsText strips its tags on each read. It has no booking date and is not a
 * planning resource. Several of its string properties are unassigned get-only auto-properties.
 */
using AlraFen.Enums;
using System.Text.RegularExpressions;

namespace AlraFen.Notifications.DWorldNotifications.OffSite
{
    // 7
    public class FastPassBookingWindowIsOpenOffSite : NotificationBase
    {
        public override int Id => 7;
        public override string NameId => "FastPassBookingWindowIsOpenOffSite";
        public override string NotificationDetailsLastUpdated => "10/30/2019";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.OffSite;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;
        public override string Name => "Your FastPass+ booking window is open! ";
        public override bool DaysBeforeIsCalculated => false;
        /// <summary>
        /// 30 is the smallest fixed DaysBefore among these classes and lines up with the 30-day
        /// date marked by Id 6.
        /// </summary>
        public override int DaysBefore => 30;
        public override string MessageTitle => "Your FastPass+ booking window is open!";
        public override string MessageDescription => "Today is the day you can start making your FastPass+ selections. Log on to your My Cytera Experience to schedule.";
        /// <summary>
        /// The long href and data-content values below sit inside &lt;a ...&gt; tags, so stripping
        /// removes them whole along with their &amp;amp; and '|' characters. Only the link text
        /// "here"-style labels remain in the plain text.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);
        /// <summary>
        /// Because this literal is interpolated, any brace in the markup would need doubling. The
        /// body currently has none. It also contains its own last-updated paragraph, which is
        /// literal text and is not read from NotificationDetailsLastUpdated.
        /// </summary>
        public override string NotificationDetailsHtml =>
            $@"<h2>Today is the day you can start making your FastPass+ selections!</h2>
<p>Starting at 7 a.m. Eastern time, 30 days in advance of each day of your theme park visit, you can start making your selections.&nbsp;</p>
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
<p>Last Updated 10/26/2019</p>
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
        /// <summary>
        /// The entry shows on the notification list.
        /// </summary>
        public override bool ShowOnNotificationList => true;
        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;
        /// <summary>
        /// BookingDateTitle and the two planning-resource strings below are get-only
        /// auto-properties that this class never assigns, so they read as null. Sibling classes
        /// return "" for the same fields.
        /// </summary>
        public override string BookingDateTitle { get; }
        public override bool IsPlanningResource => false;
        public override string PlanningResourceTitle { get; }
        public override string PlanningResourceSubTitle { get; }
        /// <summary>
        /// The order is 99 even though IsPlanningResource is false.
        /// </summary>
        public override int PlanningResourceOrderId => 99;
        /// <summary>
        /// This URL differs from the one shared by Ids 6 and 20.
        /// </summary>
        public override string PlanningResourceUrl => "https://www.syvedex.com/off-site-day-of-fastpass";
    }
}
