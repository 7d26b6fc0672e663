/*
 * Supplies a constant notification and planning-resource entry whose long HTML body describes
 * several separately ticketed park events, each in its own section with a heading, an admission
 * rule and a price line. Every member is a fixed override of NotificationBase.
 * NotificationDetailsText is the only derived value, recomputed from the HTML by tag stripping on
 * each read. The entry is marked for both owners and as a planning resource, and its short message
 * points the user to the details.
 */
namespace AlraFen.Notifications.DWorldNotifications.OnSite
{
    public class SpecialEventTickets : NotificationBase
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
                // Literal copy of the class name; renaming the class leaves it unchanged.
                return "SpecialEventTickets";
            }
        }

        public override string NotificationDetailsLastUpdated
        {
            get
            {
                // The one entry in this document whose last-updated string differs from the rest;
                // it is returned as written and never parsed here.
                return "11/02/2019";
            }
        }
        public override Enums.NotificationOwnerEnum NotificationOwner
        {
            get
            {
                // Both, as in CyteraPhotoPass, although the namespace is OnSite.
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
                // Name, MessageTitle and PlanningResourceTitle share this literal, and the h2 in
                // the HTML repeats it, so a rename means changing each one.
                return "Special Event Tickets";
            }
        }
        public override bool DaysBeforeIsCalculated
        {
            get
            {
                // False, and DaysBefore below is a plain constant rather than anything this class
                // works out.
                return false;
            }
        }
        public override int DaysBefore
        {
            get
            {
                // The smallest fixed count among the entries in this document: 50, against 60, 61,
                // 68 and 90.
                return 50;
            }
        }
        public override string MessageTitle
        {
            get
            {
                return "Special Event Tickets";
            }
        }
        public override string MessageDescription
        {
            get
            {
                // Same tap-for-details pattern as ExtraMagicHours, so the message stays short
                // while the body holds the event list.
                return "What Are Special Event Tickets? Tap the notification to find out.";
            }
        }
        /// <summary>
        /// Derived on every read from NotificationDetailsHtml, so editing the HTML updates the text
        /// with no second edit; the result is not cached here.
        /// </summary>
        public override string NotificationDetailsText
        {
            get
            {
                // Lazy match removes tags one at a time; the hr elements and list markup vanish,
                // leaving entities such as &rsquo; unconverted in the plain text.
                return System.Text.RegularExpressions.Regex.Replace(NotificationDetailsHtml, "<.*?>", string.Empty);
            }
        }
        public override string NotificationDetailsHtml
        {
            get
            {
                // Verbatim HTML, with single-quoted attributes because a double quote in a
                // verbatim string would have to be doubled. Each event section follows the same
                // run: an hr rule, a bold heading paragraph, a description, an admission paragraph
                // and a price paragraph, ending with a paragraph that holds only a non-breaking
                // space. The closing links section has no hr before it. After stripping, each
                // heading paragraph becomes just its heading text and each of the seven attraction
                // list items becomes its own line. Prices are plain text, so they change only by
                // editing this string.
                return @"<h2>Special Event Tickets</h2>
<p>Cytera offers a variety of special ticketed events. These events require the purchase of an additional ticket. The events take place outside of regular park operating hours and are limited in&nbsp;the number of tickets that are sold. Some events, such as Early Morning Magic, require regular park admission in addition to the special event ticket. Some events are only offered seasonally while others are offered year round.</p>
<p>Cytera is always adding new special events so be sure to check their&nbsp;<a href='https://disneyworld.cytera.go.com/tickets/events/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/tickets/events/' data-type='external'>website</a>&nbsp;prior to your trip to see what is available.&nbsp;</p>
<p>Below are some of the current Special Events</p>
<p>&nbsp;</p>
<hr />
<p><strong>Cytera Villains After Hours at Magic Kingdom Park</strong></p>
<p>On select nights guests who purchase a ticket to the Cytera Villains After Hours&nbsp;event can enjoy 3 hours in the park&nbsp;after the park closes to regular guests. The price of the ticket includes free ice cream, popcorn, water and soda. You can ride the rides and explore the park&nbsp;on a night full of villainous&nbsp;fun. The event does not have a villains meet-n-greet, but does have a special villains stage show and the fire-breathing Maleficent float makes it way through the park several times throughout the night.</p>
<p>This special ticketed event does not require regular park admission, you can enter at the start of the event with just the purchase of the special event ticket.</p>
<p>Current Price- Ages 10+ $145 Ages 3-9 $145</p>
<p>&nbsp;</p>
<hr />
<p><strong>Cytera After Hours at Magic Kingdom Park</strong></p>
<p>On select nights guests who purchase a ticket to the Cytera After Hours Event can can enjoy 3 hours in the park&nbsp;after the park closes to regular guests. The price of your ticket includes free ice cream, popcorn, water and soda. Cytera sells a limited number of tickets for this event and boasts that the event will allow you to enjoy Magic Kingdom attractions and character greetings with little wait time.&nbsp;</p>
<p>This special ticketed event does not require regular park admission, you can enter at the start of the event with just the purchase of the special event ticket.</p>
<p>Current Price- Ages 10+ $129 Ages 3-9 $129&nbsp;</p>
<p>&nbsp;</p>
<hr />
<p><strong>Cytera After Hours at Animal&nbsp;Kingdom Park</strong></p>
<p>On select nights guests who purchase a ticket to the Cytera After Hours Event can enjoy 3 hours in the park&nbsp;after the park closes to regular guests. The price of your ticket includes free ice cream, popcorn, water and soda. Cytera sells a limited number of tickets for this event and boasts that the event will allow you to enjoy Animal Kingdom attractions and character greetings with little wait time.</p>
<p>This special ticketed event does not require regular park admission, you can enter at the start of the event with just the purchase of the special event ticket.</p>
<p>Current Price- Ages 10+ $129 Ages 3-9 $129&nbsp;</p>
<p>&nbsp;</p>
<hr />
<p><strong>Mickey&rsquo;s Very Merry Christmas Party</strong></p>
<p>Select nights November to December Cytera holds a Christmas party in the Magic Kingdom after the park closes to regular guests. The party runs from 7 p.m. to midnight. In addition to the attractions and character meet-n- greets, the party includes a special Christmas parade, holiday stage show, exclusive holiday fireworks and snow falling on Main St. U.S.A. A limited number of tickets are sold for this event and dates due sell out so if you plan on attending get your tickets early.</p>
<p>This special ticketed event does not require regular park admission, you can enter at the start of the event with just the purchase of the special event ticket.</p>
<p>Current Price-&nbsp;(advanced ticket price, day of is $10 more per ticket)&nbsp;Ages 10+ $99 Ages 3-9 $94&nbsp;</p>
<p>&nbsp;</p>
<hr />
<p><strong>Mickey&rsquo;s Not-So-Scary Halloween Party</strong></p>
<p>Select nights August to October Cytera holds a Halloween party in the Magic Kingdom after the park closes to regular guests. The party runs from 7 p.m.&nbsp;to midnight. In addition to the attractions and character meet-n- greets, the party includes an exclusive Halloween themed parade, stage show, and fireworks. Of course Halloween wouldn&rsquo;t be complete without trick- or treating, there are multiple trick- or -treating spots throughout the park where you can collect candy. A limited number of tickets are sold for this event and dates due sell out so if you plan on attending get your tickets early.</p>
<p>This special ticketed event does not require regular park admission, you can enter at the start of the event with just the purchase of the special event ticket.</p>
<p>Current Price-&nbsp;(advanced ticket price, day of price may vary) Ages 10+ $79 Ages 3-9 $74</p>
<p>&nbsp;</p>
<hr />
<p><strong>Early Morning Magic Fantasyland</strong></p>
<p>Select mornings throughout the year Magic Kingdom's Fantasyland opens early for a special ticketed event. The event runs from 7:45&nbsp;a.m. to 10:00 a.m. The event includes access to select attractions&nbsp;in the Fantasyland section of the park as well as a breakfast buffet at Cosmic Ray's Starlight Cafe.</p>
<p>The&nbsp;7 current attractions&nbsp;included in the event are:</p>
<ul>
<li>
<p>'it's a small world'</p>
</li>
<li>
<p>Mad Tea Party,</p>
</li>
<li>
<p>The Many Adventures of Winnie the Pooh,</p>
</li>
<li>
<p>Peter Pan's Flight,</p>
</li>
<li>
<p>Princess Fairytale Hall,&nbsp;</p>
</li>
<li>
<p>Seven Dwarfs Mine Train</p>
</li>
<li>
<p>Under the Sea- Journey of the Little Mermaid.</p>
</li>
</ul>
<p>More information on the event can be found&nbsp;<a href='https://disneyworld.cytera.go.com/dining/early-morning-magic/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/dining/early-morning-magic/' data-type='external'>here</a>.</p>
<p>This special ticketed event&nbsp;does&nbsp;require regular theme park admission, in addition to the special event&nbsp;ticket price.</p>
<p>Current Price-&nbsp;Ages 10+ $89 Ages 3-9 $79</p>
<p>&nbsp;</p>
<p><strong>Links to more information about Special Event Tickets</strong></p>
<ul>
<li>
<p><a href='https://disneyworld.cytera.go.com/tickets/events/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/tickets/events/' data-type='external'>Special Event Tickets</a></p>
</li>
<li>
<p><a href='https://disneyworld.cytera.go.com/dining/early-morning-magic-toy-story-land/' target='_blank' rel='noopener undefined' data-content='https://disneyworld.cytera.go.com/dining/early-morning-magic-toy-story-land/' data-type='external'>Early Morning Magic Toy Story Land</a></p>
</li>
</ul>
";
            }
        }
        public override bool ShowOnNotificationList
        {
            get
            {
                // Shown on the notification list as well as among the planning resources.
                return true;
            }
        }
        public override bool IsImportantDate
        {
            get
            {
                // IsImportantDate false with a zero ImportantDateDaysOut, the same pairing as
                // every other entry in this document.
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
                // Empty string, not null, as in ExtraMagicHours and unlike CyteraPhotoPass.
                return "";
            }
        }
        public override bool IsPlanningResource
        {
            get
            {
                // True, so the title, subtitle, order and URL all return real values.
                return true;
            }
        }
        public override string PlanningResourceTitle
        {
            get
            {
                return "Special Event Tickets";
            }
        }
        public override string PlanningResourceSubTitle
        {
            get
            {
                // Taken word for word from the first sentence of the HTML body rather than from
                // its heading, unlike the other planning-resource entries, whose subtitles repeat
                // their h2.
                return "Cytera offers a variety of special ticketed events.";
            }
        }
        public override int PlanningResourceOrderId
        {
            get
            {
                // The highest of the three planning-resource order values in this document (10, 17
                // and 19).
                return 19;
            }
        }
        public override string PlanningResourceUrl
        {
            get
            {
                // A page on the same site as the other planning-resource URLs, separate from the
                // event links inside the HTML.
                return "https://www.syvedex.com/special-event-tickets";
            }
        }
    }
}
