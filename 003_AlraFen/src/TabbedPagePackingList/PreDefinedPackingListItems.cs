/*
 * Supplies the built-in packing checklists for three list pages, each as a collection of named
 * groups of items. GetItems picks one page's list by the page type's name. GetAllGroupsAndItems
 * and GetAllGroupsList cover every page at once. Each list property builds its collections fresh
 * on every read and checks AppSettings.IsAlraFen at that moment. So the groups, items and their
 * order depend on that flag, and no instance is shared between callers. Each item is tagged with
 * its page's name and with its group's name, which repeats the name of the group holding it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using AlraFen.Models;
using AlraFen.TabbedPagePackingList.Models;

namespace AlraFen.TabbedPagePackingList
{
    /// <summary>
    /// Keeps no state of its own: every member either builds new collections or calls a property
    /// that does.
    /// </summary>
    public static class PreDefinedPackingListItems
    {
        /// <summary>
        /// The pageId is compared against nameof of the three page types, so passing a page class
        /// name returns that page's list. Renaming a page class keeps the match in step because
        /// nameof is used on both sides.
        /// </summary>
        public static ObservableCollection<PackingItemGroup> GetItems(string pageId)
        {
            // Matching is exact and case-sensitive, as for any string switch; a null pageId falls
            // through to the default branch.
            switch (pageId)
            {
                // Each branch reads a property whose getter runs on this call, so the caller
                // receives a new collection it may modify freely.
                case nameof(EssentialsPackingListPage):
                    return EssentialsPackingListPageItems;
                case nameof(TravelPackingListPage):
                    return TravelPackingListPageItems;
                case nameof(ParksPackingListPage):
                    return ParksPackingListPageItems;
                // An unknown, misspelled or null pageId yields an empty but non-null collection,
                // so callers can bind or enumerate the result without a null check.
                default:
                    return new ObservableCollection<PackingItemGroup>();
            }
        }

        /// <summary>
        /// Gets all items in all predefined group lists.
        /// </summary>
        /// <returns>A list of all groups and their items.</returns>
        public static List<ObservableCollection<PackingItemGroup>> GetAllGroupsAndItems()
        {
            // Runs all three getters, so this builds every group and item anew. The outer list
            // always holds exactly three collections, in the order Essentials, Travel, Parks,
            // which fixes the order of names produced by GetAllGroupsList.
            return new List<ObservableCollection<PackingItemGroup>>
            {
                EssentialsPackingListPageItems,
                TravelPackingListPageItems,
                ParksPackingListPageItems
            };
        }

        /// <summary>
        /// Gets each group name, as a flat list.
        /// </summary>
        /// <returns>The list.</returns>
        public static List<PreFillListItemsModel> GetAllGroupsList()
        {
            // Only the group names are copied into the models; the items built by
            // GetAllGroupsAndItems are discarded once the loops finish.
            var lst = new List<PreFillListItemsModel>();

            // Walks pages in the fixed Essentials, Travel, Parks order and each page's groups in
            // their insertion order. With the flag off that gives 6 + 3 + 1 = 10 names; with it on
            // the Essentials page adds one group, giving 11.
            foreach (var pageGroups in GetAllGroupsAndItems())
            {
                foreach (var group in pageGroups)
                {
                    // No de-duplication happens here; a group name used on two pages would appear
                    // twice. With the names defined below, every group name is distinct.
                    lst.Add(new PreFillListItemsModel {GroupName = group.GroupName});
                }
            }

            // Never null. Its length is 10 or 11, depending on AppSettings.IsAlraFen at the time
            // of the call.
            return lst;
        }

        /// <summary>
        /// The Essentials list has six groups in a fixed order, plus one more when the flag is set.
        /// Because the getter rebuilds everything, two reads return different instances, and
        /// changes to one do not show in the other.
        /// </summary>
        public static ObservableCollection<PackingItemGroup> EssentialsPackingListPageItems
        {
            // The flag is read inside the getter rather than cached, so a later read reflects any
            // change to AppSettings.IsAlraFen.
            get
            {
                // The first four groups are fixed and created through the collection initializer.
                // The later groups are appended with Add so the conditional group can sit in the
                // middle of the order.
                var items = new ObservableCollection<PackingItemGroup>
                {
                    new PackingItemGroup(nameof(EssentialsPackingListPage), "Medication")
                    {
                        // The page name is passed to the constructor, and Group repeats the owning
                        // group's name. When adding an item, keep that string identical to the
                        // name passed to PackingItemGroup.
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Band-Aids", Group = "Medication"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Fever reducer", Group = "Medication"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Daily Medications", Group = "Medication"}
                    },
                    new PackingItemGroup(nameof(EssentialsPackingListPage), "Toiletries")
                    {
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Toothpaste", Group = "Toiletries"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Toothbrush", Group = "Toiletries"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Sunscreen", Group = "Toiletries"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Shampoo / Conditioner", Group = "Toiletries"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Body Wash", Group = "Toiletries"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Contact Lenses / Glasses", Group = "Toiletries"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Antiperspirant", Group = "Toiletries"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Razors", Group = "Toiletries"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Hair Brush / Comb", Group = "Toiletries"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Makeup", Group = "Toiletries"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Hair Styling Products", Group = "Toiletries"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Hand Sanitizer", Group = "Toiletries"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Lysol / Clorox wipes", Group = "Toiletries"}
                    },
                    new PackingItemGroup(nameof(EssentialsPackingListPage), "Clothing/Accessories")
                    {
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Shirts", Group = "Clothing/Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Shorts", Group = "Clothing/Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Pants (seasonal)", Group = "Clothing/Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Sweatshirt/Sweater (seasonal)", Group = "Clothing/Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Pajamas", Group = "Clothing/Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Socks", Group = "Clothing/Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Sneakers", Group = "Clothing/Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Flip-Flops/Sandals", Group = "Clothing/Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Rain Jacket", Group = "Clothing/Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Hat", Group = "Clothing/Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Sunglasses", Group = "Clothing/Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Bag for Dirty clothes", Group = "Clothing/Accessories"}
                    },
                    new PackingItemGroup(nameof(EssentialsPackingListPage), "Electronics")
                    {
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Camera", Group = "Electronics"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Cell Phone", Group = "Electronics"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Phone Charger", Group = "Electronics"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Battery Pack", Group = "Electronics"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Power Strip", Group = "Electronics"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Laptop/Tablet", Group = "Electronics"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Extra Memory Card", Group = "Electronics"}
                    }
                };

                // The park-themed group is only added when AppSettings.IsAlraFen is set,
                // and it is inserted between "Electronics" and "Baby/Young Children", so group
                // order and the flat name list from GetAllGroupsList differ between editions.
                if (AppSettings.IsAlraFen)
                {
                    // When present, this group holds 11 items and becomes the fifth group, after
                    // the four fixed ones.
                    items.Add(new PackingItemGroup(nameof(EssentialsPackingListPage), "Cytera Accessories")
                    {
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "MagicBands", Group = "Cytera Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Minnie Ears", Group = "Cytera Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Trading Pins and Lanyard", Group = "Cytera Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Autograph Book / Pen", Group = "Cytera Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Ponchos", Group = "Cytera Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Misting Fan / Cooling Towel", Group = "Cytera Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Park Tickets", Group = "Cytera Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Princess Dress", Group = "Cytera Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Cytera Shirt", Group = "Cytera Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Pennies and Quarters for Pressing", Group = "Cytera Accessories"},
                        new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Backpack", Group = "Cytera Accessories"}
                    });
                }

                // Appended after the conditional group, this group is fifth with the flag off and
                // sixth with it on. Code that addresses groups by index must allow for that shift.
                items.Add(new PackingItemGroup(nameof(EssentialsPackingListPage), "Baby/Young Children")
                {
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Diaper Bag", Group = "Baby/Young Children"},
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Wipes", Group = "Baby/Young Children"},
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Diapers", Group = "Baby/Young Children"},
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Bottles", Group = "Baby/Young Children"},
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Pacifiers", Group = "Baby/Young Children"},
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Bibs", Group = "Baby/Young Children"},
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Baby Food", Group = "Baby/Young Children"},
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Fever Reducer", Group = "Baby/Young Children"},
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Swim diapers", Group = "Baby/Young Children"},
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Hat", Group = "Baby/Young Children"},
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Sunscreen", Group = "Baby/Young Children"},
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Stroller", Group = "Baby/Young Children"},
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Car Seat", Group = "Baby/Young Children"}
                });
                // Always the last group on this page, at index 5 with the flag off or index 6 with
                // it on.
                items.Add(new PackingItemGroup(nameof(EssentialsPackingListPage), "Pool Gear")
                {
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Swimsuit", Group = "Pool Gear"},
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Cover up", Group = "Pool Gear"},
                    new PackingItem(nameof(EssentialsPackingListPage)){ItemName = "Goggles", Group = "Pool Gear"}
                });

                // Returned without any sorting, so display order is exactly the order of the Add
                // calls above.
                return items;
            }
        }

        /// <summary>
        /// The Travel list always has three groups, in the order: documents, car, plane. Only the
        /// item count of the last group varies with the flag.
        /// </summary>
        public static ObservableCollection<PackingItemGroup> TravelPackingListPageItems
        {
            get
            {
                // The two fixed groups are built in the initializer; the plane group is built
                // separately below so that one item can be inserted conditionally at a set
                // position.
                var items = new ObservableCollection<PackingItemGroup>
                {
                    new PackingItemGroup(nameof(TravelPackingListPage), "Travel Documents / Essentials")
                    {
                        // The same item name can appear in several groups on one page, here and
                        // under the car group, since each item is a separate instance tied to its
                        // own group.
                        new PackingItem(nameof(TravelPackingListPage)){ItemName = "Wallet", Group = "Travel Documents / Essentials"},
                        new PackingItem(nameof(TravelPackingListPage)){ItemName = "License", Group = "Travel Documents / Essentials"},
                        new PackingItem(nameof(TravelPackingListPage)){ItemName = "Credit Cards / Cash", Group = "Travel Documents / Essentials"},
                        new PackingItem(nameof(TravelPackingListPage)){ItemName = "Passport", Group = "Travel Documents / Essentials"},
                        new PackingItem(nameof(TravelPackingListPage)){ItemName = "Hotel Confirmation", Group = "Travel Documents / Essentials"},
                        new PackingItem(nameof(TravelPackingListPage)){ItemName = "Directions", Group = "Travel Documents / Essentials"},
                        new PackingItem(nameof(TravelPackingListPage)){ItemName = "Cell Phone", Group = "Travel Documents / Essentials"}
                    },
                    new PackingItemGroup(nameof(TravelPackingListPage), "Car")
                    {
                        new PackingItem(nameof(TravelPackingListPage)){ItemName = "Toll Money", Group = "Car"},
                        new PackingItem(nameof(TravelPackingListPage)){ItemName = "Snacks", Group = "Car"},
                        new PackingItem(nameof(TravelPackingListPage)){ItemName = "Phone Charger / Adapter", Group = "Car"},
                        new PackingItem(nameof(TravelPackingListPage)){ItemName = "Reading Material / Entertainment", Group = "Car"},
                        new PackingItem(nameof(TravelPackingListPage)){ItemName = "Neck Pillow", Group = "Car"},
                        new PackingItem(nameof(TravelPackingListPage)){ItemName = "Directions", Group = "Car"}
                    }
                };

                // Items are added one at a time because the collection initializer cannot hold a
                // condition partway through the list.
                var plane = new PackingItemGroup(nameof(TravelPackingListPage), "Plane");
                plane.Add(new PackingItem(nameof(TravelPackingListPage)){ItemName = "Boarding Pass", Group = "Plane"});
                plane.Add(new PackingItem(nameof(TravelPackingListPage)){ItemName = "Rental Car Confirmation", Group = "Plane"});
                // With the flag set, the extra item becomes the third entry, between the rental
                // confirmation and the battery pack. Every item after it moves down by one
                // position.
                if (AppSettings.IsAlraFen)
                {
                    plane.Add(new PackingItem(nameof(TravelPackingListPage))
                    {
                        ItemName = "Magic Express Confirmation",
                        Group = "Plane"
                    });
                }
                // The plane group ends with 10 items when the flag is off and 11 when it is on.
                plane.Add(new PackingItem(nameof(TravelPackingListPage)){ItemName = "Battery Pack", Group = "Plane"});
                plane.Add(new PackingItem(nameof(TravelPackingListPage)){ItemName = "Gum/Candy", Group = "Plane"});
                plane.Add(new PackingItem(nameof(TravelPackingListPage)){ItemName = "Neck pillow", Group = "Plane"});
                plane.Add(new PackingItem(nameof(TravelPackingListPage)){ItemName = "Ear buds", Group = "Plane"});
                plane.Add(new PackingItem(nameof(TravelPackingListPage)){ItemName = "Hand Sanitizer", Group = "Plane"});
                plane.Add(new PackingItem(nameof(TravelPackingListPage)){ItemName = "Antibacterial Hand Wipes", Group = "Plane"});
                plane.Add(new PackingItem(nameof(TravelPackingListPage)){ItemName = "Masks", Group = "Plane"});
                plane.Add(new PackingItem(nameof(TravelPackingListPage)){ItemName = "Reading Material / Entertainment", Group = "Plane"});
                // Added last, so the plane group is always at index 2 of the returned collection.
                items.Add(plane);

                // A new collection on every read, as with the other pages.
                return items;
            }
        }

        /// <summary>
        /// The Parks list is a single group whose contents depend on the flag: 13 items when it is
        /// off and 16 when it is on.
        /// </summary>
        public static ObservableCollection<PackingItemGroup> ParksPackingListPageItems
        {
            get
            {
                // Starts empty and receives only the one group built below, so the result always
                // has exactly one element.
                var items = new ObservableCollection<PackingItemGroup>();
                // The group is created before any items so that the flag-dependent items can be
                // added ahead of the fixed ones.
                var group = new PackingItemGroup(nameof(ParksPackingListPage), "Daily Bag Essentials");

                // When the flag is set, three items are added first and so lead the list. The
                // fixed items then start at index 3 instead of 0.
                if (AppSettings.IsAlraFen)
                {
                    group.Add(new PackingItem(nameof(ParksPackingListPage))
                    {
                        ItemName = "MagicBands\t",
                        Group = "Daily Bag Essentials"
                    });
                    group.Add(new PackingItem(nameof(ParksPackingListPage))
                    {
                        ItemName = "Park Tickets",
                        Group = "Daily Bag Essentials"
                    });
                    group.Add(new PackingItem(nameof(ParksPackingListPage))
                    {
                        ItemName = "Autograph Book / Pen",
                        Group = "Daily Bag Essentials"
                    });
                }

                // These 13 items are always added, in this order, after any flag-dependent ones.
                group.Add(new PackingItem(nameof(ParksPackingListPage))
                {
                    ItemName = "Cell Phone",
                    Group = "Daily Bag Essentials"
                });
                group.Add(new PackingItem(nameof(ParksPackingListPage))
                {
                    ItemName = "Medication",
                    Group = "Daily Bag Essentials"
                });
                group.Add(new PackingItem(nameof(ParksPackingListPage))
                {
                    ItemName = "Sunglasses",
                    Group = "Daily Bag Essentials"
                });
                group.Add(new PackingItem(nameof(ParksPackingListPage))
                {
                    ItemName = "Hat",
                    Group = "Daily Bag Essentials"
                });
                group.Add(new PackingItem(nameof(ParksPackingListPage))
                {
                    ItemName = "Sunscreen",
                    Group = "Daily Bag Essentials"
                });
                group.Add(new PackingItem(nameof(ParksPackingListPage))
                {
                    ItemName = "Ponchos",
                    Group = "Daily Bag Essentials"
                });
                group.Add(new PackingItem(nameof(ParksPackingListPage))
                {
                    ItemName = "Camera",
                    Group = "Daily Bag Essentials"
                });
                group.Add(new PackingItem(nameof(ParksPackingListPage))
                {
                    ItemName = "Hand Sanitizer",
                    Group = "Daily Bag Essentials"
                });
                group.Add(new PackingItem(nameof(ParksPackingListPage))
                {
                    ItemName = "Antibacterial Hand Wipes",
                    Group = "Daily Bag Essentials"
                });
                group.Add(new PackingItem(nameof(ParksPackingListPage))
                {
                    ItemName = "Mask",
                    Group = "Daily Bag Essentials"
                });
                group.Add(new PackingItem(nameof(ParksPackingListPage))
                {
                    ItemName = "Misting Fan / Cooling Towel",
                    Group = "Daily Bag Essentials"
                });
                group.Add(new PackingItem(nameof(ParksPackingListPage))
                {
                    ItemName = "Water Bottle",
                    Group = "Daily Bag Essentials"
                });
                group.Add(new PackingItem(nameof(ParksPackingListPage))
                {
                    ItemName = "Diaper Bag",
                    Group = "Daily Bag Essentials"
                });

                // The group is added only after all its items are in place, so anyone who sees the
                // returned collection finds the group already complete.
                items.Add(group);
                // Never null and never empty, whatever the flag's value.
                return items;
            }
        }
    }
}
