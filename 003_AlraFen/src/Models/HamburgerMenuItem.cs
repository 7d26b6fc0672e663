/*
 * Describes one side-menu entry with its id, text, icon, action and badge, and keeps each entry's
 * "new" status in Xamarin.Essentials Preferences under a key built from the id. Only the badge
 * text raises PropertyChanged.
 */
namespace AlraFen.Models
{
    using AlraFen.Enums;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    public class HamburgerMenuItem : INotifyPropertyChanged
    {
        private string _menuItemBadgeText;

        public HambergerMenuEnum HambergerMenuID { get; set; }
        public string MenuItemText { get; set; }
        public FontImageSource MenuItemIcon { get; set; }
        public System.Action MenuAction { get; set; }
        /// <summary>
        /// The other properties do not notify, so only badge text changes reach bound views once
        /// binding has happened.
        /// </summary>
        public string MenuItemBadgeText { get => _menuItemBadgeText; set { _menuItemBadgeText = value; OnPropertyChanged(); } }
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With an argument it stores that flag and returns false whatever was stored; without one
        /// it reads the flag.
        /// </summary>
        public bool IsMenuItemNew(bool? isNew = null)
        {
            if (isNew != null)
            {
                // For Settings the key is "SettingsMenuItemIsNew"; the IDs listed below are still
                // written here but are never read.
                Preferences.Set($"{HambergerMenuID}MenuItemIsNew", (bool)isNew);
                return false;
            }
            else
            {
                switch (HambergerMenuID)
                {
                    case HambergerMenuEnum.PlanningResources:
                    case HambergerMenuEnum.SelectPhotos:
                    case HambergerMenuEnum.Settings:
                    case HambergerMenuEnum.Share:
                    case HambergerMenuEnum.CheckForUpdate:
                    case HambergerMenuEnum.EmailDeveloper:
                    case HambergerMenuEnum.AddWidgetToHomeScreen:
                    case HambergerMenuEnum.AppHelp:
                    case HambergerMenuEnum.AskAQuestion:
                        return false;
                    default:
                        // An unset key reads as true, so an entry stays new until
                        // IsMenuItemNew(false) is called for it.
                        return Preferences.Get($"{HambergerMenuID}MenuItemIsNew", true);
                }
            }
        }
    }
}
