/*
 * Defines a Tip entry about a prepaid dining plan and refillable mugs by overriding
 * NotificationBase with constant values. It is owned by OnSite, shown on the notification list and
 * offered as a planning resource, but it is not an important date. The long HTML body is the main
 * content. NotificationDetailsText returns that body with its tags removed on each read.
 */
using System;
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.OnSite
{
    public class TipCyteraDiningPlan : NotificationBase
    {
        public override int Id => 17;

        public override string NameId => "TipCyteraDiningPlan";
        public override string NotificationDetailsLastUpdated => "10/30/2019";

        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.OnSite;
        /// <summary>
        /// This is the only entry in this folder typed as Tip. The rest use Notification.
        /// </summary>
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Tip;
        public override string Name => "Cytera Dining Plan";
        public override bool DaysBeforeIsCalculated => false;
        /// <summary>
        /// This is a fixed literal of 100, because DaysBeforeIsCalculated is false.
        /// </summary>
        public override int DaysBefore => 100;
        public override string MessageTitle => "All those tasty snacks and food!";
        /// <summary>
        /// The literal begins with a space, which is returned as is on every read.
        /// </summary>
        public override string MessageDescription => " Do you have the Cytera Dining Plan? If not it can be added up to 72 hours before your scheduled arrival.";
        /// <summary>
        /// Each tag is removed separately, so a bullet such as '&lt;li&gt;\n&lt;p&gt;The mugs can
        /// be used ...&lt;/p&gt;\n&lt;/li&gt;' keeps its sentence and the surrounding newlines.
        /// Entities like &amp;nbsp; stay in the result.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", String.Empty);
        /// <summary>
        /// This is a verbatim string with single-quoted attributes. Each bullet is wrapped in its
        /// own &lt;ul&gt;, so stripping the tags leaves one sentence per group of lines.
        /// </summary>
        public override string NotificationDetailsHtml => @"<h2>What is The Cytera Dining Plan?</h2>
<p>Cytera offers the ability to purchase one of their prepaid meal plans to those who have a Cytera Resort hotel package, room with ticket package.&nbsp;</p>
<ul>
<li>
<p>The Cytera Dining Plan can only be purchased by guests staying at a Cytera World Resort hotel who have purchased a ticket package through Cytera.</p>
</li>
</ul>
<ul>
<li>
<p>The Cytera Dining Plan can be used at select restaurants at Cytera Theme parks, Cytera Resort hotels and Cytera Springs.</p>
</li>
</ul>
<ul>
<li>
<p>The Dining Plan must be purchased prior to your arrival.</p>
</li>
</ul>
<ul>
<li>
<p>There are 3 tiers or levels of the Cytera Dining Plan. See the plan options and pricing&nbsp;<a href='https://disneyworld.cytera.go.com/dining/plans/#/drawer=drawerCyteraQuickServiceDiningPlan' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/dining/plans/#/drawer=drawerCyteraQuickServiceDiningPlan' data-type='external'>here.</a></p>
</li>
</ul>
<h2>Cytera Refillable Mugs</h2>
<p>Cytera offers all guests the ability to purchase one of their refillable mugs sold at all of&nbsp;their Cytera Resort hotels. The refillable mugs are 16 oz. insulted coffee&nbsp;mugs. Guests who purchase a mug are entitled to unlimited refills on fountain drinks, coffee, tea and hot cocoa from self-service beverage locations at Cytera Resort hotels for the length of their stay.&nbsp;</p>
<ul>
<li>
<p>The mugs can be used at all of the Cytera Resort hotels</p>
</li>
</ul>
<ul>
<li>
<p>The mugs cannot be used for refills inside the theme parks or at Cytera Springs&nbsp;</p>
</li>
</ul>
<ul>
<li>
<p>If&nbsp;purchasing&nbsp;a Cytera Dining Plan a refillable mug will be included with the plan</p>
</li>
</ul>
<ul>
<li>
<p>Mugs can be purchased at a Cytera&nbsp;Resort hotel food court or gift shop</p>
</li>
</ul>
<p><strong>Hints</strong></p>
<ul>
<li>
<p>Not sure if&nbsp;purchasing the Dinning Plan is a good value? We suggest reading up on the plans and selecting the one that best suits your needs. There are many resources available online where the 'value' of these plans are discussed in detail. The plans are not for everyone, and depending on your eating habits and style they may or may not be for you.&nbsp;</p>
</li>
</ul>
<ul>
<li>
<p>Want free food? Periodically Cytera will run a&nbsp;<strong>free dining promotion</strong>, keep an eye out for Cytera to list this very popular special offer on their site.</p>
</li>
</ul>
<p>Links to more information about Cytera's Dining Plan</p>
<ul>
<li>
<p><a href='https://disneyworld.cytera.go.com/dining/plans/#/drawer=drawerCyteraQuickServiceDiningPlan' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/dining/plans/#/drawer=drawerCyteraQuickServiceDiningPlan' data-type='external'>Cytera's Dining Plan</a></p>
</li>
</ul>
";
        /// <summary>
        /// The entry is listed, and with IsImportantDate false its days-out value stays 0.
        /// </summary>
        public override bool ShowOnNotificationList => true;
        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;
        /// <summary>
        /// This has no initializer and no constructor assigns it, so it reads as null.
        /// </summary>
        public override string BookingDateTitle { get; }
        public override bool IsPlanningResource => true;
        public override string PlanningResourceTitle => "Cytera Dining Plan";
        public override string PlanningResourceSubTitle => "What is The Cytera Dining Plan?";
        /// <summary>
        /// This is the lowest planning-resource order in this folder (5). The other values here are
        /// 6, 7 and 11.
        /// </summary>
        public override int PlanningResourceOrderId => 5;
        public override string PlanningResourceUrl => "https://www.syvedex.com/cytera-dining-plan";
    }
}
