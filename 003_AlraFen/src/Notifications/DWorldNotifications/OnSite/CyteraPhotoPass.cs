/*
 * Supplies a constant notification and planning-resource entry whose long HTML body explains a
 * photo service: its photographers, ride photos and paid downloads. Every member is a fixed
 * override of NotificationBase. The only computed value is NotificationDetailsText, which strips
 * the tags from NotificationDetailsHtml each time it is read. Unlike the off-site dining entries,
 * this one is marked for both owners and as a planning resource, so its planning title, subtitle,
 * order and URL all return values.
 */
namespace AlraFen.Notifications.DWorldNotifications.OnSite
{
    public class CyteraPhotoPass : NotificationBase
    {
        public override int Id
        {
            get
            {
                return 19;
            }
        }
        public override string NameId
        {
            get
            {
                // Repeats the class name as a literal, so renaming the class does not update it.
                return "CyteraPhotoPass";
            }
        }

        public override string NotificationDetailsLastUpdated
        {
            get
            {
                // A fixed string, returned as written and never parsed here; it is not derived
                // from anything in the HTML.
                return "10/30/2019";
            }
        }
        public override Enums.NotificationOwnerEnum NotificationOwner
        {
            get
            {
                // Both rather than OnSite, even though the namespace is OnSite; the owner comes
                // from this property, not from the namespace.
                return Enums.NotificationOwnerEnum.Both;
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
                return "Cytera PhotoPass";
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
                // Fixed count, with DaysBeforeIsCalculated false. It is the largest day count
                // among the entries in this document.
                return 90;
            }
        }
        public override string MessageTitle
        {
            get
            {
                // Name, MessageTitle, MessageDescription and PlanningResourceTitle all return this
                // same literal, so a wording change has to be made in each of them.
                return "Cytera PhotoPass";
            }
        }
        public override string MessageDescription
        {
            get
            {
                return "Cytera PhotoPass";
            }
        }
        public override string NotificationDetailsText
        {
            get
            {
                // Strips tags with a lazy match, so each tag ends at its first '>'; entities such
                // as &nbsp; stay in the text and a '<' inside text would swallow up to the next
                // '>'.
                return System.Text.RegularExpressions.Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);
            }
        }
        public override string NotificationDetailsHtml
        {
            get
            {
                // In this verbatim string each line break becomes a newline in the returned HTML.
                // Attribute values use single quotes because a double quote inside a verbatim
                // string would have to be doubled. After stripping, a line like '<p><strong>Ride
                // Photos</strong></p>' becomes 'Ride Photos', and the object element wrapping one
                // link is removed along with its anchor, leaving only the link's visible text.
                return @"<h2>What is Cytera PhotoPass?</h2>
<p>Cytera PhotoPass is the name of the overall photo service used at Cytera World. It is a complimentary service that includes ride photos as well as photos taken by a Cytera PhotoPass photographer.</p>
<p><strong>PhotoPass Photographers</strong></p>
<ul>
<li>
<p>Cytera PhotoPass photographers are available at select locations throughout the parks and at select&nbsp;character meet-n-greets.</p>
</li>
</ul>
<ul>
<li>
<p>The photographers will take your photo (free of charge) and scan your&nbsp;<a href='https://www.syvedex.com/magicbands' target='_self'>MagicBand</a>&nbsp;to link your photos to your My Cytera Experience account. If you do not have a MagicBand you will be given a PhotoPass card with a code that you can enter at&nbsp;<object width='300' height='0' data-mce-fragment='1'><a data-auto-recognition='true' data-content='www.disneyphotopass.com' href='http://www.disneyphotopass.com/' target='_blank' data-type='external'>www.disneyphotopass.com</a></object>&nbsp;to view your photos.</p>
</li>
</ul>
<ul>
<li>
<p>Some PhotoPass locations also offer 'Magic Shots'.&nbsp;Magic&nbsp;Shots are are Cytera's way of&nbsp;adding a little extra magic to your photo&nbsp;such as Mickey Mouse sitting beside you or Tinkerbell standing in your hand.&nbsp;</p>
</li>
</ul>
<ul>
<li>
<p>PhotoPass photographers will also take the photos for you with your own camera or phone free of charge.​</p>
</li>
</ul>
<p><strong>Ride Photos</strong></p>
<ul>
<li>
<p>Select rides throughout&nbsp;the parks take ride photos.&nbsp;</p>
</li>
</ul>
<ul>
<li>
<p>If wearing a MagicBand that is linked to your My Cytera Experience account the ride photo should automatically get connected to your account. Just to be sure it gets connected or if using a card instead of a MagicBand scan your card or band at the attractions sales center or ride photo screen after exiting the ride.&nbsp;</p>
</li>
</ul>
<ul>
<li>
<p>Ride photos must be purchased in the park or you need to have&nbsp;<a href='https://disneyworld.cytera.go.com/photopass/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/photopass/' data-type='external'>Memory Maker</a>&nbsp;to get them (they cannot be downloaded and purchased individually).</p>
</li>
</ul>
<p><strong>Paying for Photos</strong></p>
<ul>
<li>
<p>Cytera offers the photography of the photos for free but downloading or having the photos printed is a paid service.</p>
</li>
</ul>
<ul>
<li>
<p>PhotoPass&nbsp;pictures can be purchased individually (except ride photos which must be purchased in the park)&nbsp;or you can purchase&nbsp;<a href='https://disneyworld.cytera.go.com/photopass/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/photopass/' data-type='external'>Memory Maker.</a></p>
</li>
</ul>
<ul>
<li>
<p><a href='https://disneyworld.cytera.go.com/photopass/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/photopass/' data-type='external'>​Memory Maker&nbsp;</a>&nbsp;is a package that allows you to download ALL of your photos (ride, Magic Shots etc.)&nbsp;for one set price no matter how many you have.</p>
</li>
</ul>
<p>Using PhotoPass can be a great way for you to capture some of those magical Cytera memories.</p>
<p><strong>Hints</strong></p>
<ul>
<li>
<p>Currently Memory Maker is&nbsp;$199 if you purchase it more than 3 days in advance of your trip you can get it for the discounted rate of $169.</p>
</li>
</ul>
<ul>
<li>
<p>Memory Maker One Day&nbsp;is also available for $69. It allows you to purchase all of the photos from&nbsp;1&nbsp;of your days in the park.</p>
</li>
</ul>
<ul>
<li>
<p>Make sure to scan your MagicBand after the rides at the ride photo screen. The RFID technology should automatically link your ride photo to your My Cytera Experience account but it does not always work.</p>
</li>
</ul>
<p>Links to more information about PhotoPass and Memory Maker</p>
<ul>
<li>
<p><a href='https://disneyworld.cytera.go.com/photopass/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/photopass/' data-type='external'>PhotoPass</a></p>
</li>
</ul>";
            }
        }
        public override bool ShowOnNotificationList
        {
            get
            {
                // True together with IsPlanningResource below, so this entry is flagged both for
                // the notification list and as a planning resource.
                return true;
            }
        }
        public override bool IsImportantDate
        {
            get
            {
                // IsImportantDate false with ImportantDateDaysOut 0, the same pairing every entry
                // in this document uses.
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
        /// <summary>
        /// Unset get-only auto-property, so it returns null.
        /// </summary>
        public override string BookingDateTitle { get; }
        public override bool IsPlanningResource
        {
            get
            {
                // True here, so the title, subtitle, order and URL below all return real values
                // instead of null.
                return true;
            }
        }
        public override string PlanningResourceTitle
        {
            get
            {
                return "Cytera PhotoPass";
            }
        }
        public override string PlanningResourceSubTitle
        {
            get
            {
                // Matches the h2 heading that opens NotificationDetailsHtml.
                return "What is Cytera PhotoPass?";
            }
        }
        public override int PlanningResourceOrderId
        {
            get
            {
                // The lowest order value among the entries here that set IsPlanningResource to
                // true (10, 17 and 19).
                return 10;
            }
        }
        public override string PlanningResourceUrl
        {
            get
            {
                // Points to a page that is separate from the links embedded in the HTML body.
                return "https://www.syvedex.com/photopass";
            }
        }
    }
}
