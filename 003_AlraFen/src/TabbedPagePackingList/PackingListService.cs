/*
 * Stores the packing lists as strings and flags and runs the list options menu. Each page keeps
 * its ordered group names as one comma-joined string under "PackingGroups" plus the page id. Each
 * group keeps its item names the same way under "PackingItems" plus page id and group name.
 * Per-item checked flags and per-group expanded flags live in Xamarin.Essentials Preferences under
 * keys that reuse those ids. Every add, edit or delete reads the whole list, changes it in memory
 * and writes it back, and renames or deletions also move or remove the matching checked flags. The
 * async methods confirm through pop-ups, then update both storage and the page's in-memory group
 * collection, and the caller refreshes the view.
 */
using AlraFen.TabbedPagePackingList.Models;
using AlraFen.TabbedPagePackingList.ViewCells;
using AlraFen.Enums;
using AlraFen.ExtentionMethods;
using AlraFen.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Essentials;

namespace AlraFen.TabbedPagePackingList
{
    public class PackingListService
    {
        /// <summary>
        /// Removes the first entry with this name and rewrites the list. It then drops the item's
        /// checked flag, so a later item with the same name starts unchecked.
        /// </summary>
        public static void DeletePackingItem(PackingItem packingItem)
        {
            var itemList = GetPackingItems(packingItem.GroupId);
            itemList.Remove(packingItem.ItemName);
            SetPackingItems(packingItem.GroupId, itemList);
            Preferences.Remove("PackingItemCheckedValue" + packingItem.ItemId);
        }

        /// <summary>
        /// Appends to the end of the stored order; no check for an existing name is made here.
        /// </summary>
        public static void AddPackingItem(string groupId, string PackingItem)
        {
            var items = GetPackingItems(groupId);
            items.Add(PackingItem);
            SetPackingItems(groupId, items);
        }
        /// <summary>
        /// The checked flag is copied to the new key before the old key is removed. The name is
        /// replaced in place, so the item keeps its position. groupId must be page id plus group
        /// name, so that the keys match PackingItem.ItemId.
        /// </summary>
        public static void EditPackingItem(string groupId, string OldPackingItemName, string NewPackingItemName)
        {
            var itemIsChecked = PackingListService.GetPackingItemCheckedValue(groupId + OldPackingItemName);
            PackingListService.SetPackingItemCheckedValue(groupId + NewPackingItemName, itemIsChecked);

            PackingListService.RemovePackingItemCheckedValue(groupId + OldPackingItemName);

            var items = GetPackingItems(groupId);
            var itemIndex = items.FindIndex(f => f == OldPackingItemName);
            items[itemIndex] = NewPackingItemName;
            SetPackingItems(groupId, items);
        }

        /// <summary>
        /// A missing, empty or whitespace-only setting gives an empty list; otherwise the string is
        /// split on every comma, so "Soap,Towel" gives two entries.
        /// </summary>
        public static List<string> GetPackingItems(string groupId)
        {
            var value = AppSettingsService.GetString("PackingItems" + groupId);

            if (string.IsNullOrWhiteSpace(value))
            {
                return new List<string>();
            }
            else
            {
                return value.Split(',').ToList<string>();
            }
        }

        /// <summary>
        /// An empty list is stored as an empty string, which GetPackingItems reads back as no
        /// items.
        /// </summary>
        public static void SetPackingItems(string groupId, List<string> PackingItems)
        {
            AppSettingsService.SetString("PackingItems" + groupId, string.Join(",", PackingItems));
        }

        /// <summary>
        /// Checked flags are removed before the item list is emptied, because the item names are
        /// needed to build their keys. The group name is then taken out of the page's group list.
        /// </summary>
        public static void DeletePackingGroup(PackingItemGroup packingItemGroup)
        {
            var itemList = GetPackingItems(packingItemGroup.GroupId);

            foreach (var item in itemList)
            {
                RemovePackingItemCheckedValue(packingItemGroup.GroupId + item);
            }
            SetPackingItems(packingItemGroup.GroupId, new List<string>());


            var groupList = GetPackingGroups(packingItemGroup.PageId);
            groupList.Remove(packingItemGroup.GroupName);
            SetPackingGroups(packingItemGroup.PageId, groupList);
        }

        /// <summary>
        /// Moves everything stored under the old group id. Each item's checked flag goes to page id
        /// plus new name plus item name, and the item list is written under the new id and emptied
        /// under the old one. The group name is replaced at the same index, so the group keeps its
        /// place on the page.
        /// </summary>
        public static void EditPackingGroupName(PackingItemGroup oldPackingItemGroup, string newGroupName)
        {
            var itemList = GetPackingItems(oldPackingItemGroup.GroupId);

            foreach (var item in itemList)
            {
                var itemIsChecked = PackingListService.GetPackingItemCheckedValue(oldPackingItemGroup.GroupId + item);
                PackingListService.SetPackingItemCheckedValue(oldPackingItemGroup.PageId + newGroupName + item, itemIsChecked);

                PackingListService.RemovePackingItemCheckedValue(oldPackingItemGroup.GroupId + item);
            }
            SetPackingItems(oldPackingItemGroup.PageId + newGroupName, itemList);
            SetPackingItems(oldPackingItemGroup.GroupId, new List<string>());


            var groupList = GetPackingGroups(oldPackingItemGroup.PageId);
            var itemIndex = groupList.FindIndex(f => f == oldPackingItemGroup.GroupName);
            groupList[itemIndex] = newGroupName;
            SetPackingGroups(oldPackingItemGroup.PageId, groupList);
        }


        /// <summary>
        /// Same append-and-write pattern as AddPackingItem, one level up.
        /// </summary>
        public static void AddPackingGroup(string pageId, string PackingGroup)
        {
            var groups = GetPackingGroups(pageId);
            groups.Add(PackingGroup);
            SetPackingGroups(pageId, groups);
        }

        public static List<string> GetPackingGroups(string pageId)
        {
            var value = AppSettingsService.GetString("PackingGroups" + pageId);
            if (string.IsNullOrWhiteSpace(value))
            {
                return new List<string>();
            }
            else
            {
                return value.Split(',').ToList<string>();
            }
        }

        public static void SetPackingGroups(string pageId, List<string> PackingGroups)
        {
            AppSettingsService.SetString("PackingGroups" + pageId, string.Join(",", PackingGroups));
        }

        /// <summary>
        /// The key is an item id, that is page id plus group name plus item name, behind a fixed
        /// prefix; a key that was never set reads as false in GetPackingItemCheckedValue.
        /// </summary>
        public static void SetPackingItemCheckedValue(string packingItemKey, bool value)
        {
            Preferences.Set("PackingItemCheckedValue" + packingItemKey, value);
        }

        public static bool GetPackingItemCheckedValue(string packingItemKey)
        {
            return Preferences.Get("PackingItemCheckedValue" + packingItemKey, false);
        }

        public static void RemovePackingItemCheckedValue(string packingItemKey)
        {
            Preferences.Remove("PackingItemCheckedValue" + packingItemKey);
        }

        public static void SetGroupExpandedValue(string groupId, bool value)
        {
            Preferences.Set("GroupExpandedValue" + groupId, value);
        }

        /// <summary>
        /// Defaults to true, so a group with no stored value shows expanded.
        /// </summary>
        public static bool GetGroupExpandedValue(string groupId)
        {
            return Preferences.Get("GroupExpandedValue" + groupId, true);
        }

        /// <summary>
        /// Records whether the predefined lists have been written; the default of false means they
        /// have not.
        /// </summary>
        public static bool ListPrepopulationCompleted
        {
            get => GetListPrepopulationCompleted();
            set => SetListPrepopulationCompleted(value);
        }

        public static void SetListPrepopulationCompleted(bool value)
        {
            Preferences.Set("ListPrepopulationCompleted", value);
        }

        public static bool GetListPrepopulationCompleted()
        {
            return Preferences.Get("ListPrepopulationCompleted", false);
        }

        /// <summary>
        /// Each assignment goes through Expanded, which persists the flag and raises the Expanded
        /// and StateIcon changes.
        /// </summary>
        public static void ExpandAllGroups(ObservableCollection<PackingItemGroup> AllGroups)
        {
            foreach (var group in AllGroups)
            {
                group.Expanded = true;
            }
        }

        public static void CollapseAllGroups(ObservableCollection<PackingItemGroup> AllGroups)
        {

            foreach (var group in AllGroups)
            {
                group.Expanded = false;
            }
        }


        /// <summary>
        /// Shows the list options pop-up and carries out the chosen action. Returns false at once
        /// if a pop-up is already open, and returns false after every other path too.
        /// </summary>
        public static async Task<bool> ShowPackingListOptions(PackingListOptionsModel options)
        {
            if (DisplayPopUp.PopUpIsOpen)
            {
                return false;
            }
            List<string> choices = new List<string>() 
            {
                ListOptionsEnum.AddGroup.GetDescription(), 
                ListOptionsEnum.AddItem.GetDescription(), 
                ListOptionsEnum.PrintCurrentListToPdf.GetDescription(),
                ListOptionsEnum.ResetListToPredefined.GetDescription(), 
                ListOptionsEnum.ResetAllListsToPredefined.GetDescription()
            };
            // Both options are inserted at the front. When some groups are open and some closed,
            // the menu starts with expand all, then collapse all, then the fixed choices.
            if(options.ExpandedGroups.Any(a=>a.Expanded))
                choices.Insert(0, ListOptionsEnum.CollapseAllGroups.GetDescription());

            if(options.ExpandedGroups.Any(a=>!a.Expanded))
                choices.Insert(0, ListOptionsEnum.ExpandAllGroups.GetDescription());

            var option = await DisplayPopUp.OptionsCancel(options.AbsoluteLayout, "List Options", choices);

            // A cancelled pop-up, or any text that is not a ListOptionsEnum description, matches
            // no case, and the method just returns.
            if (option.TryParseEnumFromDescription(out ListOptionsEnum choice))
            {
                switch (choice)
                {
                    case ListOptionsEnum.CollapseAllGroups:
                        CollapseAllGroups(options.AllGroups);
                        // The list fades out, is rebuilt with the new expanded flags while hidden,
                        // and then fades back in.
                        await options.GroupedListView.FadeTo(0d, 300);
                        options.UpdateListContentAction();
                        await options.GroupedListView.FadeTo(1d, 800);
                        break;
                    case ListOptionsEnum.ExpandAllGroups:
                        ExpandAllGroups(options.AllGroups);
                        await options.GroupedListView.FadeTo(0d, 300);
                        options.UpdateListContentAction();
                        await options.GroupedListView.FadeTo(1d, 800);
                        break;
                    case ListOptionsEnum.AddGroup:
                        options.AddGroupAction();
                        options.UpdateListContentAction();
                        break;
                    case ListOptionsEnum.AddItem:
                        // The add-item callback gets null for both the sender and the event
                        // arguments.
                        options.AddItemAction(null);
                        options.UpdateListContentAction();
                        break;
                    case ListOptionsEnum.ResetListToPredefined:
                        // The view is refreshed only when the user confirmed the reset.
                        if (await ResetListToPredefined(options.AbsoluteLayout, options.PageId, options.AllGroups))
                        {
                            await options.GroupedListView.FadeTo(0d, 300);
                            options.UpdateListContentAction();
                            await options.GroupedListView.FadeTo(1d, 1000);
                        }
                        break;
                    case ListOptionsEnum.ResetAllListsToPredefined:
                        if (await ResetAllListsToPredefined(options.AbsoluteLayout, options.PageId,options.AllGroups))
                        {
                            await options.GroupedListView.FadeTo(0d, 300);
                            options.UpdateListContentAction();
                            await options.GroupedListView.FadeTo(1d, 1000);
                        }
                        break;
                    case ListOptionsEnum.PrintCurrentListToPdf:
                        options.GeneratePdfAction();
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends every predefined group and its items for all pages without clearing storage
        /// first; the reset methods delete the existing groups beforehand.
        /// </summary>
        public static void SetAllListsToPredefined(List<PreFillListItemsModel> userPickedPreFillListItems = null)
        {
            var allGroups = PreDefinedPackingListItems.GetAllGroupsAndItems();
            foreach ( var listOfGroups in allGroups)
            {
                foreach (var group in listOfGroups)
                {
                    PackingListService.AddPackingGroup(group.PageId, group.GroupName);
                    foreach(var item in group)
                    {
                        PackingListService.AddPackingItem(group.GroupId, item.ItemName);
                    }
                }
            }
        }

        /// <summary>
        /// Same as SetAllListsToPredefined for one page; the GroupId of each predefined group
        /// decides where its items are stored.
        /// </summary>
        public static void SetListToPredefined(string pageId)
        {

            var allGroups = PreDefinedPackingListItems.GetItems(pageId);
            foreach (var group in allGroups)
            {
                PackingListService.AddPackingGroup(pageId, group.GroupName);
                foreach (var item in group)
                {
                    PackingListService.AddPackingItem(group.GroupId, item.ItemName);
                }
            }
        }

        private static async Task<bool> ResetListToPredefined(AbsoluteLayout absoluteLayout, string pageId, ObservableCollection<PackingItemGroup> AllGroups )
        {
            var yes = await DisplayPopUp.GeneralOkCancel(absoluteLayout, "Delete All Packing Groups/Items For This List? ",
                                          "Are you sure you want to delete all user created groups/items for the \"Vacation\" list and restore the predefined groups/item for this list?", "Delete/Reset", "Cancel");
            if (yes)
            {
                // AllGroups is copied first because DeleteGroupAndAllItems removes entries from
                // AllGroups, and removing from a collection while a foreach runs over it throws.
                var groupsToDelete = new ObservableCollection<PackingItemGroup>();
                foreach (var item in AllGroups)
                {
                    groupsToDelete.Add(item);
                }

                foreach (var group in groupsToDelete)
                {
                    // Confirmation is bypassed because the user already agreed to the reset above.
                    await PackingListService.DeleteGroupAndAllItems(absoluteLayout, group, AllGroups, true);
                }

                // Once the old groups are gone, AllGroups is refilled with new group objects read
                // back from storage; these hold only the page id and group name.
                SetListToPredefined(pageId);
                foreach (var group in GetPackingGroups(pageId))
                {
                    AllGroups.Add(new PackingItemGroup(pageId, group));
                }

                ExpandAllGroups(AllGroups);
                return true;
            }
            return false;
        }

        private static async Task<bool> ResetAllListsToPredefined(AbsoluteLayout absoluteLayout, string currentPageId, ObservableCollection<PackingItemGroup> AllGroups)
        {
            var yes = await DisplayPopUp.GeneralOkCancel(absoluteLayout, "Delete All Packing Groups/Items For All Lists? ",
                                        "Are you sure you want to delete all user created groups/items for all lists and restore the predefined groups/item for all lists?", "Delete/Reset", "Cancel");
            if (yes)
            {
                // Groups from all three pages are gathered by their fixed page ids and deleted
                // from storage. DeleteGroupAndAllItems also removes from AllGroups the first entry
                // with the same group name, whichever page the group came from.
                var groupsToDelete = new ObservableCollection<PackingItemGroup>();

                foreach (var item in GetPackingGroups("EssentialsPackingListPage"))
                {
                    groupsToDelete.Add(new PackingItemGroup("EssentialsPackingListPage", item));
                }
                foreach (var item in GetPackingGroups("TravelPackingListPage"))
                {
                    groupsToDelete.Add(new PackingItemGroup("TravelPackingListPage", item));
                }
                foreach (var item in GetPackingGroups("ParksPackingListPage"))
                {
                    groupsToDelete.Add(new PackingItemGroup("ParksPackingListPage", item));
                }

                foreach (var group in groupsToDelete)
                {
                    await PackingListService.DeleteGroupAndAllItems(absoluteLayout, group, AllGroups, true);
                }

                // Refills storage for every page, but AllGroups is rebuilt only from the current
                // page's groups.
                SetAllListsToPredefined();
                foreach (var group in GetPackingGroups(currentPageId))
                {
                    AllGroups.Add(new PackingItemGroup(currentPageId, group));
                }

                ExpandAllGroups(AllGroups);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Asks for confirmation unless bypassConfirmation is set. It then deletes the group from
        /// storage and removes the first on-screen group with the same name. Returns true when the
        /// delete happened, even if no on-screen group matched.
        /// </summary>
        public static async Task<bool> DeleteGroupAndAllItems(AbsoluteLayout absoluteLayout, PackingItemGroup groupToDelete, ObservableCollection<PackingItemGroup> AllGroups, bool bypassConfirmation = false)
        {
            var yes = false;
            if (!bypassConfirmation)
            {
                yes = await DisplayPopUp.GeneralOkCancel(absoluteLayout, "Delete Packing Group?",
                                                $"Are you sure you want to delete this group and all of the items listed under it? \n\n \"{groupToDelete.GroupName}\"", "Delete", "Cancel");
            }
            if (bypassConfirmation || yes)
            {

                PackingListService.DeletePackingGroup(groupToDelete);
                var index = AllGroups.IndexOf(AllGroups.FirstOrDefault(eg => eg.GroupName == groupToDelete.GroupName));
                if (index > -1)
                {
                    AllGroups.RemoveAt(index);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks for a new name, prefilled with the current one. A cancelled entry (null) returns
        /// false silently, and a blank entry shows a message. A name matching any group in
        /// AllGroups, ignoring case and including the group being edited, is refused with a
        /// message.
        /// </summary>
        public static async Task<bool> EditGroupNameAndAllItems(AbsoluteLayout absoluteLayout, PackingItemGroup groupToEdit, ObservableCollection<PackingItemGroup> AllGroups, bool bypassConfirmation = false)
        {

            var newGroupName = await DisplayPopUp.EntryOkCancel(absoluteLayout, "Edit Group Name", "",
                                                                    "Group Name", "Submit Edit", "Cancel", StackOrientation.Vertical, groupToEdit.GroupName);

            if (string.IsNullOrWhiteSpace(newGroupName))
            {
                if (newGroupName != null)
                    await DisplayPopUp.GeneralOk(absoluteLayout, "No Group Edited", $"The Group Name was not edited because the group name was blank.", "Close");
                return false;
            }

            if (AllGroups.Any(w => w.GroupName.Equals(newGroupName, StringComparison.OrdinalIgnoreCase)))
            {
                await DisplayPopUp.GeneralOk(absoluteLayout, "No Group Edited", $"\"{newGroupName}\" already exist on the list.", "Close");
                return false;
            }

            // Storage is renamed first. The on-screen group is then found by its old name before
            // its GroupName is changed.
            if (!string.IsNullOrWhiteSpace(newGroupName) && !string.Equals(newGroupName, groupToEdit.GroupName, StringComparison.InvariantCultureIgnoreCase))
            {
                PackingListService.EditPackingGroupName(groupToEdit, newGroupName);
                var index = AllGroups.IndexOf(AllGroups.FirstOrDefault(eg => eg.GroupName == groupToEdit.GroupName));
                AllGroups[index].GroupName = newGroupName;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a full snapshot of all three pages. Each group is marked as a normal group, with
        /// ItemCount set from the stored item count and one PackingItem per stored name carrying
        /// that group's page id and name.
        /// </summary>
        public static ObservableCollection<PackingItemGroup> GetAll3ListsGroupsWithItems()
        {
            var groups = new ObservableCollection<PackingItemGroup>();
          
            var all3ListGroups = PackingListService.GetAll3ListsGroupNames();
            foreach (var g in all3ListGroups)
            {
                var newGroup = new PackingItemGroup(g.PageId, g.GroupName, g.ShortName)
                {
                    GroupType = GroupTypeEnum.Group
                };
                var items = PackingListService.GetPackingItems(g.GroupId ?? "");
                newGroup.ItemCount = items.Count;
                foreach (var i in items)
                {
                    var packingItem = new PackingItem(g.PageId)
                    {
                        ItemName = i,
                        Group = g.GroupName
                    };
                    newGroup.Add(packingItem);
                }
                groups.Add(newGroup);
            }
            return groups;
        }

        /// <summary>
        /// The order is essentials, then travel, then parks, each in its stored group order; the
        /// returned groups carry names only.
        /// </summary>
        public static ObservableCollection<PackingItemGroup> GetAll3ListsGroupNames()
        {
            var groups = new ObservableCollection<PackingItemGroup>();
            foreach (var item in PackingListService.GetPackingGroups("EssentialsPackingListPage"))
            {
                groups.Add(new PackingItemGroup("EssentialsPackingListPage", item));
            }
            foreach (var item in PackingListService.GetPackingGroups("TravelPackingListPage"))
            {
                groups.Add(new PackingItemGroup("TravelPackingListPage", item));
            }
            foreach (var item in PackingListService.GetPackingGroups("ParksPackingListPage"))
            {
                groups.Add(new PackingItemGroup("ParksPackingListPage", item));
            }
            return groups;
        }
    }
}
