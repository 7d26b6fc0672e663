namespace AlraFen.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// A menu group: the list itself holds the items, so grouped list views can bind to it.
    /// </summary>
    public class HamburgerMenuItemListModel : List<HamburgerMenuItem>
    {
        public string Heading { get; set; }
        /// <summary>
        /// Returns this list, not a copy.
        /// </summary>
        public List<HamburgerMenuItem> HambergerMenuItems { get { return this; } }
    }
}
