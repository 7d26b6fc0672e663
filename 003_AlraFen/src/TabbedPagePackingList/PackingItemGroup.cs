/*
 * Defines the bindable row and group objects of the packing list. Neither type keeps its checked
 * or expanded state in a field; both read and write it through PackingListService under keys that
 * join the page id, the group name and, for items, the item name. The UpdateListContent, add, edit
 * and delete callbacks are left for the owning page to assign, and the group header command does
 * nothing until UpdateListContent is set.
 */
using AlraFen.Models;
using AlraFen.TabbedPagePackingList.ViewCells;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Xamarin.Forms;

namespace AlraFen.TabbedPagePackingList
{
    public class PackingItem : INotifyPropertyChanged
    {
        private string _item;

        public ItemTypeEnum ItemType { get; set; }

        public Action UpdateListContent { get; set; }

        public Action<object, EventArgs> AddItem { get; set; }

        public Action<object, EventArgs> DeleteItem { get; set; }

        public Action<object, EventArgs> EditItemName { get; set; }

        public string Name { get; set; }

        public string Group { get; set; }

        public string Description { get; set; }

        public string Icon { get; set; }

        public string ItemName
        {
            get => _item;
            set
            {
                _item = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Keys are joined without a separator: page "TravelPackingListPage", group "Toiletries"
        /// and item "Soap" give "TravelPackingListPageToiletriesSoap".
        /// </summary>
        public string ItemId => PageId + Group + ItemName;

        /// <summary>
        /// Matches PackingItemGroup.GroupId when Group holds the group name, so an item and its
        /// group share the same storage prefix.
        /// </summary>
        public string GroupId => PageId + Group;


        public PackingItem(string pageId)
        {
            PageId = pageId;
            // The command only flips IsChecked, and that setter persists the new value and raises
            // the change.
            MakePicFullScreenCommand = new Command(() =>
            {
                IsChecked = !IsChecked;
            });
        }

        public bool IsChecked
        {
            // Read from preferences on every access; an item that was never stored reads as
            // unchecked.
            get => PackingListService.GetPackingItemCheckedValue(ItemId);
            set
            {
                PackingListService.SetPackingItemCheckedValue(ItemId, value);
                OnPropertyChanged();
            }
        }

        public Command MakePicFullScreenCommand { get; }

        public string PageId { get;  }

        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class PackingItemGroup : ObservableCollection<PackingItem>, INotifyPropertyChanged
    {
        public GroupTypeEnum GroupType { get; set; }

        public Command ToggleHeader { get; }

        public Action UpdateListContent { get; set; }

        public Action AddGroup { get; set; }

        public Action<object, EventArgs> DeleteGroup_Clicked { get; set; }

        public Action<object, EventArgs> EditGroupName_Clicked { get; set; }

        public string GroupId => PageId + GroupName;

        public string PageId { get; }

        public string GroupName { get; set; }

        /// <summary>
        /// ItemCount is a plain property that raises no change, so this text shows a new count only
        /// when the binding is read again.
        /// </summary>
        public string GroupNameWithItemCount => $"{ GroupName} ({ItemCount})";

        public string ShortName { get; set; }

        public string StateIcon
        {
            get
            {

                // Follows Expanded, so it also reads stored state; the Expanded setter raises a
                // change for this property as well.
                if (!Expanded)
                {
                    return "collapsed_blue.png";
                }
                else
                {
                    return "expanded_blue.png";
                }
            }
        }

        public int ItemCount { get; set; }

        public PackingItemGroup(string pageId, string groupName, string shortName = "")
        {
            PageId = pageId;
            GroupName = groupName;
            ShortName = shortName;
            ToggleHeader = new Command(() =>
            {
                // Without an UpdateListContent callback, a tap neither toggles nor refreshes,
                // because the page rebuilds the list through that callback to show or hide items.
                if (UpdateListContent != null)
                {
                    Expanded = !Expanded;
                    this.UpdateListContent();
                }
            });
        }

        public bool Expanded
        {
            // Groups with no stored value start expanded.
            get => PackingListService.GetGroupExpandedValue(GroupId);
            set
            {
                PackingListService.SetGroupExpandedValue(GroupId, value);
                OnPropertyChanged("Expanded");
                OnPropertyChanged("StateIcon");
            }
        }

        /// <summary>
        /// Because the class lists INotifyPropertyChanged itself, bindings attach to this public
        /// event, and it carries the Expanded and StateIcon notifications.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

}
