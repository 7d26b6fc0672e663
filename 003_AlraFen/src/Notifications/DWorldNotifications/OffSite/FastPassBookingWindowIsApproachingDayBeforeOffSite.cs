/*
 * Defines the off-site reminder set one day before the 30-day booking window, as constant
 * overrides on NotificationBase. Its DaysBefore of 31 is one more than the 30 used by the
 * booking-open entry (Id 7) and by the ImportantDateDaysOut of Id 6, which matches the "Tomorrow"
 * wording in its titles. The HTML body is a long verbatim string, and NotificationDetailsText
 * derives plain text from it by stripping tags on each read. The class is not listed as a planning
 * resource and has no booking date. It holds no state and needs no call order.
 */
using AlraFen.Enums;
using System.Text.RegularExpressions;

namespace AlraFen.Notifications.DWorldNotifications.OffSite
{
    // 20
    public class FastPassBookingWindowIsApproachingDayBeforeOffSite : NotificationBase
    {
        /// <summary>
        /// Id 20 differs from the Ids of the other four classes in this folder.
        /// </summary>
        public override int Id => 20;
        public override string NameId => "FastPassBookingWindowIsApproachingDayBeforeOffSite";
        public override string NotificationDetailsLastUpdated => "10/30/2019";
        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.OffSite;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;
        public override string Name => "Tomorrow your FastPass+ booking window opens!";
        public override bool DaysBeforeIsCalculated => false;
        /// <summary>
        /// 31 = 30 + 1. If the 30-day window in Id 6 and Id 7 changes, this value has to move with
        /// it to stay one day earlier.
        /// </summary>
        public override int DaysBefore => 31;
        public override string MessageTitle => "Tomorrow your FastPass+ booking window opens!";
        /// <summary>
        /// The opening hour in this text is literal. Nothing in the class ties it to DaysBefore or
        /// to any computed time.
        /// </summary>
        public override string MessageDescription => "Get ready to score yourself your front of the line pass to your favorite attraction. Booking opens at 7am Eastern Time.";
        /// <summary>
        /// The tag stripping works the same as in the other entries. Entities like &amp;rsquo; and
        /// &amp;ldquo; remain as entity text in the result, because only &lt;...&gt; spans are
        /// dropped.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);
        /// <summary>
        /// This is a plain verbatim string, not interpolated, so braces could appear as-is.
        /// Attribute values use single quotes, so no quote doubling is needed. The markup is
        /// character-for-character the same as Id 6's body, so an edit to one leaves the other
        /// unchanged unless it is copied over.
        /// </summary>
        public override string NotificationDetailsHtml => @"<h2>What Is FastPass+?</h2>
<p>FastPass+ is a complimentary perk that is included with your valid theme park admission. FastPass+ service allows you to reserve access to select attractions, character meet-n-greets, and entertainment.</p>
<p>FastPass+ is Cytera&rsquo;s way of allowing you to &ldquo;skip&rdquo; the standby wait line. FastPass+ has its own line with minimal to no wait times.&nbsp;</p>
<p><strong>How It Works</strong></p>
<p>You can select up to&nbsp;<strong>3</strong>&nbsp;FastPass+&nbsp;selections per day in advance either online in your My Cytera Experience account or by using the My Cytera Experience mobile app.</p>
<div>&nbsp;You will need to have valid theme park tickets purchased and linked to your&nbsp;<a href='https://www.syvedex.com/my-cytera-experience' target='_self'>My Cytera Experience</a>&nbsp;account to be able to make your selections.</div>
<p>FastPasses are scheduled in 1 hour long increments.&nbsp;</p>
<ul>
<li>
<p>Example you can schedule Space Mountain from 9 a.m. to 10&nbsp;a.m. Your next FastPass+ selection would have to be anytime before or after that 1 hour window, they cannot overlap.</p>
</li>
</ul>
<p>To use your Fastpass+ selections arrive at your prescheduled attraction anytime during your 1 hour Fastpass+ window. Go to the FastPass+ entrance&nbsp;line. There you will be asked to scan in using either your MagicBand or card, you can then&nbsp;enjoy the attraction with minimal to no wait.&nbsp;</p>
<h2>Two Ways of Scheduling FastPass+</h2>
<p><strong>Advanced FastPass+</strong>&nbsp;are the 3 FastPass+ selections you can make prior to entering the theme park.</p>
<ul>
<li>
<p>You must make all 3 of your advanced FastPass+ selections, for the day, in the same theme park. Example: Monday 3 FastPass+ selections in Magic Kingdom, Tuesday 3 FastPass+ selections in Epcot etc. They can not be split up to reserve 2 FastPasses in Animal Kingdom and 1 FastPass in Magic Kingdom.</p>
</li>
</ul>
<ul>
<li>
<p>Guests staying at a Cytera Resort hotel can make their&nbsp;advanced FastPass+ selections up to&nbsp;60&nbsp;days prior to check-in for the entire length of their stay. Starting at 7:00 am Eastern time <strong>60</strong> days out from&nbsp;check-in.&nbsp;Everyone else with park tickets can book their advanced FastPass+ selections up to&nbsp;<strong>30</strong>&nbsp;days in advance, one day at a time.</p>
</li>
</ul>
<ul>
<li>
<p>Advanced FastPass+ selections can be made&nbsp;online in your&nbsp;<a href='https://www.syvedex.com/my-cytera-experience' target='_self'>My Cytera Experience account</a>&nbsp;or by using the My Cytera Experience mobile app.</p>
</li>
</ul>
<p><strong>Same Day FastPass+</strong>&nbsp;are the additional FastPass+ selections you can make after you have used your 3 advanced FastPass+ selections.&nbsp;</p>
<ul>
<li>
<p>You can use the My Cytera Expereince app or one of the in-park kiosks to make additional selections.</p>
</li>
</ul>
<ul>
<li>
<p>You can also make same day FastPass+ selections in multiple parks. If you have a Park Hopper pass, allowing you admission to all the parks on the same day, you can schedule same day FastPasses in more than one park after you have used your first 3.&nbsp;</p>
</li>
</ul>
<h2>Tips</h2>
<ul>
<li>
<p>Your Fastpass+ booking window is an important date that you do not want to miss especially if you are trying to score FastPasses for highly sought after attractions.</p>
</li>
</ul>
<ul>
<li>
<p>We recommend figuring out ahead of time which rides you would like to schedule your 3 advanced FastPass+ selections per day for. Popular rides book up fast at the 60 day mark. We highly recommend&nbsp;booking your FastPass+ selections as soon as your booking window opens.</p>
</li>
</ul>
<ul>
<li>
<p>Made your 3 FastPass+ selections for a park and decided to visit a different park that day? No problem you can change your selections to another park using My Cytera Experience or the mobile app.</p>
</li>
</ul>
<ul>
<li>
<p>If scheduling FastPasses for your whole family or for friends make sure they are all linked ahead of time to the account of the person that will be scheduling them.</p>
</li>
</ul>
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
        /// The entry shows on the notification list, like every class in this folder.
        /// </summary>
        public override bool ShowOnNotificationList => true;
        /// <summary>
        /// There is no important date here. The 30-day booking date is carried by Id 6 instead.
        /// </summary>
        public override bool IsImportantDate => false;
        public override int ImportantDateDaysOut => 0;
        public override string BookingDateTitle => "";
        /// <summary>
        /// Not a planning resource, so the title is empty and the order is 0.
        /// </summary>
        public override bool IsPlanningResource => false;
        public override string PlanningResourceTitle => "";
        /// <summary>
        /// This is a get-only auto-property that nothing in the class assigns, so it reads as null.
        /// The empty planning fields next to it return "" instead.
        /// </summary>
        public override string PlanningResourceSubTitle { get; }
        public override int PlanningResourceOrderId => 0;
        /// <summary>
        /// The URL is still set even though IsPlanningResource is false. It is the same link Id 6
        /// lists as its planning resource.
        /// </summary>
        public override string PlanningResourceUrl => "https://www.syvedex.com/fastpass";
    }
}
