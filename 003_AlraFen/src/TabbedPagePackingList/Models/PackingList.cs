/*
 * Holds two plain models for the packing-list tabs. One bundles a page's layout, grouped list
 * view, group collections and callback actions so they can be passed as one object. The other
 * tracks whether a pre-fill group entry is selected and raises a change notification when that
 * flag is set.
 */
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using FFImageLoading.Forms;

namespace AlraFen.TabbedPagePackingList.Models
{
    public class PackingListOptionsModel
    {
        public AbsoluteLayout AbsoluteLayout { get; set; }
        public ListView GroupedListView { get; set; }
        public string PageId { get; set; }
        public ObservableCollection<PackingItemGroup> ExpandedGroups { get; set; }
        public ObservableCollection<PackingItemGroup> AllGroups { get; set; }
        public Action AddGroupAction { get; set; }
        public Action<string> AddItemAction { get; set; }
        public Action UpdateListContentAction { get; set; }
        public Action GeneratePdfAction { get; set; }
    }

    public class PreFillListItemsModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts as true, so every new pre-fill entry begins selected until changed.
        /// </summary>
        bool selected = true;
        public bool Selected
        {
            get { return selected; }
            set 
            {
                // Notification is raised on every set, even when the value is unchanged.
                selected = value;
                OnPropertyChanged();
            }
        }
        public string GroupName { get; set; }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so Selected's setter reports
        /// "Selected" without passing it explicitly.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
