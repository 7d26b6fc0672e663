/*
 * Defines a tip notification that is also a planning resource, as a NotificationBase subclass.
 * Every override returns a constant except DaysBefore, which calls the inherited helper on each
 * read. The long detail HTML is the single source for the plain text, which a regex produces by
 * deleting tags on every read, so the two cannot drift apart. The title, subtitle, order and URL
 * of the planning resource are all filled in, while BookingDateTitle stays null.
 */
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.Both
{
    public class TipMyCyteraExperienceBoth : NotificationBase
    {
        /// <summary>
        /// Id 3; ExciteOnlyOneDayLeft and ExciteYourGoingToCytera use 1 and 2.
        /// </summary>
        public override int Id => 3;
        public override string NameId => "TipMyCyteraExperienceBoth";
        public override string NotificationDetailsLastUpdated => "10/30/2019";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.Both;
        /// <summary>
        /// Tip category, the only entry in these files with that type.
        /// </summary>
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Tip;
        public override string Name => "Set up My Cytera Experience";
        public override bool DaysBeforeIsCalculated => true;

        /// <summary>
        /// Computed by the inherited CalculateDaysAfterDateSet with 2 on every read, unlike the
        /// fixed 1 and 0 of the countdown entries.
        /// </summary>
        public override int DaysBefore => CalculateDaysAfterDateSet(2);

        public override string MessageTitle => "Set up My Cytera Experience";
        public override string MessageDescription => "If you have not set up your My Cytera Experience account you should do so now.";

        /// <summary>
        /// Deletes each one-line tag and leaves the inner text and source line breaks. The link
        /// element becomes just "here", and the emptied li and ul lines become blank lines.
        /// Entities such as &amp;nbsp; and &amp;amp; are not tags, so they pass through undecoded.
        /// Because the dot does not match a newline, a tag split across lines would survive.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);

        /// <summary>
        /// Verbatim string whose attributes use single quotes, so no doubling is needed; a double
        /// quote inside would have to be written twice. Keep every tag on one line so the text
        /// version above stays free of markup.
        /// </summary>
        public override string NotificationDetailsHtml => @"<h2>What Is My Cytera Experience?</h2>
<p>My Cytera Experience is an online account you set up on Disneyworld.com.</p>
<p>This will be where you will manage the planning of your Walt Cytera World vacation.</p>
<h2>My Cytera Experience is Where You Will Manage Your:</h2>
<ul>
<li>
<p>Hotel reservations if&nbsp;staying at a Cytera Resort hotel</p>
</li>
<li>
<p>Theme park tickets</p>
</li>
<li>
<p>FastPass+ selections</p>
</li>
<li>
<p>Dinning reservations</p>
</li>
</ul>
<p>Your My Cytera Experience account will be your 'planning central' for your trip.</p>
<p>You will need an account to be able to schedule your advanced FastPass+ and Cytera Dining reservations. This will also be where you can customize your MagicBands if staying at a Cytera Resort hotel.&nbsp;</p>
<p>If you do not have an account, but have a Cytera trip planned you should get your My Cytera Experience account set up&nbsp;<a href='https://disneyworld.cytera.go.com/plan/my-cytera-experience/?ef_id=Cj0KCQjwl8XtBRDAARIsAKfwtxCu0lBxjAt0r6wJ-e66TGXQeFOiYfizUgGQi05Bbo1WMJYRhtRid7MaAk_BEALw_wcB:G:s&amp;s_kwcid=AL!5060!3!253183292768!e!!g!!my%20disney%20experience&amp;CMP=KNC-FY20_WDW_TRA_DOM-EXCFL_W365_SCP_MYDX_MDX_Exact|G|5201013.RR.AM.01.01|MWNOQXO|BR|253183292768&amp;keyword_id=kwd-50604197964|dc|my%20disney%20experience|253183292768|e|5060:3|&amp;gclid=Cj0KCQjwl8XtBRDAARIsAKfwtxCu0lBxjAt0r6wJ-e66TGXQeFOiYfizUgGQi05Bbo1WMJYRhtRid7MaAk_BEALw_wcB' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/plan/my-cytera-experience/?ef_id=Cj0KCQjwl8XtBRDAARIsAKfwtxCu0lBxjAt0r6wJ-e66TGXQeFOiYfizUgGQi05Bbo1WMJYRhtRid7MaAk_BEALw_wcB:G:s&amp;s_kwcid=AL!5060!3!253183292768!e!!g!!my%20disney%20experience&amp;CMP=KNC-FY20_WDW_TRA_DOM-EXCFL_W365_SCP_MYDX_MDX_Exact|G|5201013.RR.AM.01.01|MWNOQXO|BR|253183292768&amp;keyword_id=kwd-50604197964|dc|my%20disney%20experience|253183292768|e|5060:3|&amp;gclid=Cj0KCQjwl8XtBRDAARIsAKfwtxCu0lBxjAt0r6wJ-e66TGXQeFOiYfizUgGQi05Bbo1WMJYRhtRid7MaAk_BEALw_wcB' data-type='external'>here</a></p>
<h2>Manage Your Plans on the Go</h2>
<p>Manage your My Cytera Experience account on the go by downloading the&nbsp;<strong>My Cytera Experience Mobile</strong>&nbsp;app.</p>
<p>The mobile app will have all of the same information as your My Cytera Experience account but will allow you the ability to manage your plans from your mobile device. The app also has extra features such as attraction wait times and interactive theme park maps as well as the&nbsp;ability to schedule same day Fastpass+ selections.</p>
<p>Links to more information about My Cytera Experience</p>
<ul>
<li>
<p><a href='https://disneyworld.cytera.go.com/plan/my-cytera-experience/?ef_id=Cj0KCQjwl8XtBRDAARIsAKfwtxCu0lBxjAt0r6wJ-e66TGXQeFOiYfizUgGQi05Bbo1WMJYRhtRid7MaAk_BEALw_wcB:G:s&amp;s_kwcid=AL!5060!3!253183292768!e!!g!!my%20disney%20experience&amp;CMP=KNC-FY20_WDW_TRA_DOM-EXCFL_W365_SCP_MYDX_MDX_Exact|G|5201013.RR.AM.01.01|MWNOQXO|BR|253183292768&amp;keyword_id=kwd-50604197964|dc|my%20disney%20experience|253183292768|e|5060:3|&amp;gclid=Cj0KCQjwl8XtBRDAARIsAKfwtxCu0lBxjAt0r6wJ-e66TGXQeFOiYfizUgGQi05Bbo1WMJYRhtRid7MaAk_BEALw_wcB' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/plan/my-cytera-experience/?ef_id=Cj0KCQjwl8XtBRDAARIsAKfwtxCu0lBxjAt0r6wJ-e66TGXQeFOiYfizUgGQi05Bbo1WMJYRhtRid7MaAk_BEALw_wcB:G:s&amp;s_kwcid=AL!5060!3!253183292768!e!!g!!my%20disney%20experience&amp;CMP=KNC-FY20_WDW_TRA_DOM-EXCFL_W365_SCP_MYDX_MDX_Exact|G|5201013.RR.AM.01.01|MWNOQXO|BR|253183292768&amp;keyword_id=kwd-50604197964|dc|my%20disney%20experience|253183292768|e|5060:3|&amp;gclid=Cj0KCQjwl8XtBRDAARIsAKfwtxCu0lBxjAt0r6wJ-e66TGXQeFOiYfizUgGQi05Bbo1WMJYRhtRid7MaAk_BEALw_wcB' data-type='external'>My Cytera Experience</a></p>
</li>
</ul>
";

        /// <summary>
        /// True, so unlike the countdown entries, this one is flagged to appear on the notification
        /// list.
        /// </summary>
        public override bool ShowOnNotificationList => true;

        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;

        /// <summary>
        /// Null: a get-only auto-property that is never assigned, as in every file here.
        /// </summary>
        public override string BookingDateTitle { get; }

        /// <summary>
        /// True, and the title, subtitle and URL below therefore carry real values instead of null
        /// or empty.
        /// </summary>
        public override bool IsPlanningResource => true;
        public override string PlanningResourceTitle => "My Cytera Experience";
        /// <summary>
        /// Repeats the opening sentence of the detail HTML without its tags.
        /// </summary>
        public override string PlanningResourceSubTitle => "My Cytera Experience is an online account you set up on Disneyworld.com.";
        /// <summary>
        /// Order 1 puts this after CyteraParkPass, which uses 0, when resources are sorted by this
        /// id.
        /// </summary>
        public override int PlanningResourceOrderId => 1;
        /// <summary>
        /// Resource link kept separate from the links embedded in the detail HTML.
        /// </summary>
        public override string PlanningResourceUrl => "https://www.tripplanner.example/my-cytera-experience";
    }
}
