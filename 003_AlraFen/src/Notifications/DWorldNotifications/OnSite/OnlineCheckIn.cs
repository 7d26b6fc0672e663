/*
 * Defines the entry for online hotel check-in as constant overrides of NotificationBase. It is an
 * OnSite Notification that appears on the notification list, is marked as an important date and is
 * offered as a planning resource. Its empty MessageDescription leaves the HTML body to carry the
 * detail. NotificationDetailsText gets its plain text by stripping tags from that body.
 */
using System;
using System.Text.RegularExpressions;
using AlraFen.Enums;

namespace AlraFen.Notifications.DWorldNotifications.OnSite
{
    public class OnlineCheckIn : NotificationBase
    {
        public override int Id => 16;

        public override string NameId => "OnlineCheckIn";
        public override string NotificationDetailsLastUpdated => "10/30/2019";

        public override NotificationOwnerEnum NotificationOwner => NotificationOwnerEnum.OnSite;
        public override NotificationTypeEnum NotificationType => NotificationTypeEnum.Notification;
        public override string Name => "Online Check-in";
        public override bool DaysBeforeIsCalculated => false;
        /// <summary>
        /// DaysBefore is 55, while ImportantDateDaysOut, BookingDateTitle and the HTML all state
        /// 60. These are separate literals, so editing one leaves the others unchanged.
        /// </summary>
        public override int DaysBefore => 55;
        public override string MessageTitle => "You can begin online check-in for your room!";
        /// <summary>
        /// The description is empty, and the explanation lives in NotificationDetailsHtml.
        /// </summary>
        public override string MessageDescription => "";
        /// <summary>
        /// For example, 'up to&amp;nbsp;&lt;strong&gt;60&lt;/strong&gt;&amp;nbsp;days' becomes 'up
        /// to&amp;nbsp;60&amp;nbsp;days'. The entities are not decoded.
        /// </summary>
        public override string NotificationDetailsText => Regex.Replace(NotificationDetailsHtml, "<.*?>", String.Empty);
        public override string NotificationDetailsHtml => @"<h2>Online Check-in</h2>
<p>You can check-in to your Cytera Resort hotel up to&nbsp;<strong>60</strong>&nbsp;days prior to your arrival. You can begin the check-in process using your&nbsp;<a href='https://www.syvedex.com/my-cytera-experience' target='_self'>My Cytera Experience account</a>.</p>
<p>Advanced check-in online may reduce your wait time at check-in by allowing you to visit a specially designated front desk location.</p>
<p><strong>Hint</strong></p>
<p>If you use the Online Check-In feature along with the&nbsp;<a href='https://disneyworld.cytera.go.com/guest-services/unlock-doors/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/guest-services/unlock-doors/' data-type='external'>Unlock Your Door</a>&nbsp;feature, in the My Cytera Experience app, it may allow you to skip the front desk completely and go straight to your hotel room once it is ready.</p>
<p>Online Check-In does not mean that your room will be ready prior to check-in time, however if it is ready early you will be notified.&nbsp;</p>
<p>Links to more information about Online Check-In</p>
<ul>
<li>
<p><a href='https://disneyworld.cytera.go.com/guest-services/unlock-doors/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/guest-services/unlock-doors/' data-type='external'>Unlock Your Door Feature</a></p>
</li>
</ul>
<ul>
<li>
<p><a href='https://disneyworld.cytera.go.com/faq/online-check-in/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/faq/online-check-in/' data-type='external'>Online Check-In</a>&nbsp;<a href='https://disneyworld.cytera.go.com/faq/online-check-in/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/faq/online-check-in/' data-type='external'>Questions and Answers</a></p>
</li>
</ul>
";
        public override bool ShowOnNotificationList => true;
        /// <summary>
        /// This is the only entry in this folder with IsImportantDate true and a nonzero
        /// ImportantDateDaysOut (60). All the others use false and 0.
        /// </summary>
        public override bool IsImportantDate => true;
        public override int ImportantDateDaysOut => 60;
        /// <summary>
        /// The '\n' splits the title into two lines. The '60' in it is text and is not derived from
        /// ImportantDateDaysOut.
        /// </summary>
        public override string BookingDateTitle => "Online Hotel Check-In Opens\n(60 days out)";
        public override bool IsPlanningResource => true;
        public override string PlanningResourceTitle => @"Online Hotel Check-in";
        public override string PlanningResourceSubTitle => @"You can check-in to your Cytera Resort hotel up to 60 days prior to your arrival.";
        /// <summary>
        /// This is order 7 among the planning resources in this folder, after the transfer entry at
        /// 6 and before dining at 11.
        /// </summary>
        public override int PlanningResourceOrderId => 7;
        public override string PlanningResourceUrl => @"https://www.syvedex.com/online-check-in";
    }
}
