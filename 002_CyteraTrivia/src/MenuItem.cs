/*
 * Holds one drawer menu entry: its text, its icon and the action run on selection.
 */
using System;
using Xamarin.Forms;

namespace CyteraTrivia
{
    public class MenuItem
    {
        public string MenuItemText { get; set; }
        public FontImageSource MenuItemIcon { get; set; }
        public Action MenuAction { get; set; }
    }
}
