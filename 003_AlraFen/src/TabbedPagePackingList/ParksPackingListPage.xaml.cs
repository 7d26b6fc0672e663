/*
 * Shows a grouped, collapsible packing list for one page of the app, stored through
 * PackingListService under keys that start with PageId. On appearing, it rebuilds AllGroups from
 * the stored group names. UpdateListContent then turns AllGroups into ExpandedGroups, a fresh set
 * of display groups that holds item rows only for expanded groups, and binds it to the list view.
 * Add, edit and delete handlers change the store and then call UpdateListContent again. For
 * non-premium users, adding spends credits; with none left, a purchase overlay offers buying or
 * watching an ad for a credit. PDF export needs premium and storage permission, and opens a viewer
 * when a file path results.
 */
using AlraFen.Enums;
using AlraFen.Interfaces;
using AlraFen.Services;
using AlraFen.TabbedPagePackingList.ViewCells;
using AlraFen.TabbedPagePackingList.Models;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using AlraFen.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace AlraFen.TabbedPagePackingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParksPackingListPage : ContentPage
    {
        /// <summary>
        /// Sender and arguments of the last AddItem_Clicked call. After a watched ad,
        /// btnWatchAdsPackingItem_Clicked replays the same add with them, so the group chosen
        /// before the overlay is still preselected.
        /// </summary>
        object tempSender;
        EventArgs tempEventArgs;

        /// <summary>
        /// Resolved once in the constructor. The purchase flow uses it for the IsInUSA check and
        /// for loading and showing interstitial ads.
        /// </summary>
        IInterstitialAd interstitialAd;

        /// <summary>
        /// The class name. It is passed to the service as the page key and prefixes each group's
        /// item key, as PageId + GroupName.
        /// </summary>
        private static string PageId = typeof(ParksPackingListPage).Name;

        /// <summary>
        /// Keeps per-group state, such as the Expanded flag, across refreshes, and is the source
        /// that UpdateListContent reads.
        /// </summary>
        private ObservableCollection<PackingItemGroup> AllGroups;
        /// <summary>
        /// Rebuilt by every UpdateListContent with one entry per AllGroups entry in the same order;
        /// HeaderTapped depends on that index alignment.
        /// </summary>
        private ObservableCollection<PackingItemGroup> ExpandedGroups;

        public ParksPackingListPage()
        {
            InitializeComponent();

            // One app configuration renames both the tab title and the header label.
            if (AppSettings.IsBeachCountdown)
            {
                Title = "Bag";
                headerLabel.Text = "Bag";
            }

            interstitialAd = DependencyService.Get<IInterstitialAd>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ClosePopUpIfOpen();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // A new collection on every appearance, so expansion flags set on an earlier visit are
            // dropped.
            AllGroups = new ObservableCollection<PackingItemGroup>();

            // A persistent flag guards one-time seeding of all lists with predefined content, so
            // later appearances read whatever the user has changed.
            if (!PackingListService.ListPrepopulationCompleted)
            {
                PackingListService.SetAllListsToPredefined();
                PackingListService.ListPrepopulationCompleted = true;
            }

            var packingListGroups = PackingListService.GetPackingGroups(PageId);

            foreach(var groupName in packingListGroups)
            {
                AllGroups.Add(new PackingItemGroup(PageId, groupName));
            }

            UpdateListContent();

            // Setting opacity to 0 with no duration hides the label at once, so the 2-second
            // fade-in plays again on each appearance.
            await headerLabel.FadeTo(0, 0);
            await headerLabel.FadeTo(1, 2000, Easing.CubicOut);

            // Read from settings on each appearance; GetUserSettingsForPdf clears the badge on the
            // first use of PDF export.
            PrintButtonNewBadge.BadgeText = PdfSettings.PdfNewBadgeText;
        }

        private void ClosePopUpIfOpen()
        {
            // Pop-ups are children of the page's root AbsoluteLayout, marked by a ClassId equal to
            // DisplayPopUp's type name, and only the first match is removed. If Content is not an
            // AbsoluteLayout, the cast yields null and this line throws.
            var existingPopUp = (Content as AbsoluteLayout).Children.Where(w => w.ClassId == typeof(DisplayPopUp).Name).FirstOrDefault();
            if (existingPopUp != null)
            {
                (Content as AbsoluteLayout).Children.Remove(existingPopUp);
            }
            // Runs whether or not a pop-up was found.
            DisplayPopUp.SetDefaultResultsFrorAllTCS();
        }

        /// <summary>
        /// Rebuilds the whole display from AllGroups and the store. It is called after every
        /// change, and group objects can call it through their UpdateListContent event.
        /// </summary>
        private void UpdateListContent()
        {
            //Get a list of all the groups/categories
            var packingListGroups = PackingListService.GetPackingGroups(PageId);

            ExpandedGroups = new ObservableCollection<PackingItemGroup>();

            //For each group/category
            foreach (var group in AllGroups)
            {
                // New display objects are built on each call, so each handler below is attached
                // once per object shown. The old objects are simply replaced.
                PackingItemGroup groupToAdd = new PackingItemGroup(group.PageId, group.GroupName, group.ShortName)
                {
                    GroupType = GroupTypeEnum.Group
                };

                groupToAdd.DeleteGroup_Clicked += DeleteGroup_Clicked;
                groupToAdd.EditGroupName_Clicked += EditGroupName_Clicked;
                // Lets the display group ask the page to refresh itself.
                groupToAdd.UpdateListContent += UpdateListContent;

                //Pull the data/items for each group from the Data Store
                var itemsWithinGroup = PackingListService.GetPackingItems(PageId + group.GroupName);

                //Add the item count to the group so it can be displayed on the ui
                groupToAdd.ItemCount = itemsWithinGroup.Count;

                //Add the items to the group object if the group is Expanded
                if (group.Expanded)
                {
                    // Collapsed groups get no rows at all, not even the "Add Item" row.
                    foreach (var item in itemsWithinGroup)
                    {
                        var packingItemToAdd = new PackingItem(PageId)
                        {
                            ItemName = item,
                            Group = group.GroupName
                        };

                        packingItemToAdd.DeleteItem += DeleteItem;
                        packingItemToAdd.EditItemName += EditItemName;

                        packingItemToAdd.ItemType = ItemTypeEnum.Item;

                        groupToAdd.Add(packingItemToAdd);
                    }

                    // A pseudo-row is added last in each expanded group. Its AddItem event opens
                    // the add flow with this group preselected. AddItem scrolls to the last row,
                    // which relies on this row coming last.
                    var addItem = new PackingItem(PageId)
                    {
                        ItemName = "Add Item",
                        Group = group.GroupName
                    };

                    addItem.AddItem += AddItem_Clicked;
                    addItem.ItemType = ItemTypeEnum.AddItem;

                    groupToAdd.Add(addItem);
                }

                ExpandedGroups.Add(groupToAdd);
            }

            // Gives the list view a new collection instead of changing the old one in place.
            GroupedListView.ItemsSource = ExpandedGroups;
        }

        /// <summary>
        /// Checks storage permission and requests it if needed; on denial, explains why and stops.
        /// Otherwise it asks PdfService to generate with a null argument and opens the viewer only
        /// when a file path was recorded.
        /// </summary>
        private async void GeneratePdf()
        {
            PermissionStatus requestedStatus = PermissionStatus.Unknown;

            PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
            if (status != PermissionStatus.Granted)
            {
                requestedStatus = await Permissions.RequestAsync<Permissions.StorageWrite>();

                if (requestedStatus != PermissionStatus.Granted)
                {
                    //permission denied: issue popup explaining that this feature cannot be used if this permittion is denied
                    await Services.DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "Required!", AppSettings.CurrentAppNameText + " needs permission to the save files on this device to use this feature.", "OK");

                    return;
                }
            }

            if (status == PermissionStatus.Granted || requestedStatus == PermissionStatus.Granted)
            {
                PdfService.GeneratePdf(null);

                if (!string.IsNullOrWhiteSpace(PdfSettings.PackingListPdfFilePath))
                {
                    await Navigation.PushAsync(new PdfViewerPage());
                }
            }
        }

        /// <summary>
        /// Expects a Button whose CommandParameter is a PackingItem, as on the "Add Item" row. Any
        /// other sender leads to AddItem with no group preselected.
        /// </summary>
        public void AddItem_Clicked(object sender, EventArgs e)
        {
            //Saved in the event purchase is required
            tempSender = sender;
            tempEventArgs = e;

            var btnAdd = sender as Button;
            var packingItem = btnAdd?.CommandParameter as PackingItem;

            if (packingItem != null)
            {
                AddItem(packingItem.Group);
            }
            else
            {
                AddItem();
            }
        }

        /// <summary>
        /// Gate first, then one entry pop-up, then trim, blank and duplicate checks. After that it
        /// stores the item, logs it, spends a credit, and refreshes with the group expanded.
        /// </summary>
        private async void AddItem(string groupName = null)
        {
            // Non-premium users with zero or fewer credits are blocked. Only when IsInUSA is true
            // does the overlay also offer the watch-an-ad button; otherwise it offers purchase
            // alone.
            if (!AppSettings.FullApp && AppSettings.RewardedAdPackingListCredits <= 0)
            {
                if (interstitialAd.IsInUSA)
                {
                    spanPurchaseText.Text = "This feature is available with the premium version of the app or you can watch a short ad to add a packing list item. To see what is included with the premium version tap ";
                    btnWatchAdsPackingItem.IsVisible = true;
                    txtOr.IsVisible = true;
                }

                ShowPurchasePopUp(AdTypeEnum.PackingList);
                return;
            }

            await Task.Delay(50);
            List<string> allGroups = AllGroups.Select(ag => ag.GroupName).ToList();

            // A null result means cancel. Otherwise it carries the selected group name and the
            // entered item name.
            var result = await DisplayPopUp.AddItemToGroupEntryOkCancel(Content as AbsoluteLayout, allGroups, "Select A Group", groupName, "Enter Item Name", "", "Item Name", "Add Packing List Item", "Cancel");

            if (result == null)
            {
                return;
            }

            // Trimming first makes a name of only spaces become empty, so it is rejected below.
            result.AddedItemName = result.AddedItemName?.Trim();

            if (string.IsNullOrWhiteSpace(result.AddedItemName))
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "No Item Added", "The item was not added because the item name was blank.", "Close");
                return;
            }


            // Looked up by name. The pop-up's choices come from AllGroups, so the selected name is
            // expected to be present.
            PackingItemGroup currentPackingItemGroup = AllGroups.FirstOrDefault(w => w.GroupName == result.SelectedGroupName);

            // The comparison ignores case, so "sunscreen" is rejected when "Sunscreen" already
            // exists. Both the stored items under the group's GroupId and the items held by the
            // AllGroups entry are checked.
            if(PackingListService.GetPackingItems(currentPackingItemGroup.GroupId).Any(a => a.Equals(result.AddedItemName, StringComparison.InvariantCultureIgnoreCase)) || currentPackingItemGroup.Any(a => a.ItemName.Equals(result.AddedItemName, StringComparison.InvariantCultureIgnoreCase)))
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "No Item Added", "\"" + result.AddedItemName + "\" already exist on the list.", "Close");
                return;
            }

            PackingListService.AddPackingItem(currentPackingItemGroup.GroupId, result.AddedItemName);

            var properties = new Dictionary<string, string>
                {
                    { currentPackingItemGroup.GroupId, result.AddedItemName }
                };
            // The event property uses the group's GroupId as its key and the item name as its
            // value.
            Analytics.TrackEvent("Packing List Item Added", properties);

            // Premium users spend no credits. ShowAdAndRewardCredit adds exactly one, so one ad
            // pays for one addition.
            if(!AppSettings.FullApp)
            {
                AppSettings.RewardedAdPackingListCredits--;
            }

            // Expanding before the refresh makes sure the group's rows exist, so the scroll below
            // can find them.
            currentPackingItemGroup.Expanded = true;
            UpdateListContent();

            var group = ExpandedGroups.FirstOrDefault(w => w.GroupName == currentPackingItemGroup.GroupName);
            // The last row of an expanded group is the "Add Item" row, so scrolling to it brings
            // the newly added item into view just above it.
            GroupedListView.ScrollTo(group[group.Count - 1], group, ScrollToPosition.MakeVisible, true);
        }

        private async void AddGroup()
        {
            // Uses the same credit pool and gate as adding items, but shows the group version of
            // the ad button.
            if (!AppSettings.FullApp && AppSettings.RewardedAdPackingListCredits <= 0)
            {
                if (interstitialAd.IsInUSA)
                {
                    spanPurchaseText.Text = "This feature is available with the premium version of the app or you can watch a short ad to add a packing list group. To see what is included with the premium version tap ";
                    btnWatchAdsPackingGroup.IsVisible = true;
                    txtOr.IsVisible = true;
                }

                ShowPurchasePopUp(AdTypeEnum.PackingList);
                return;
            }

            await Task.Delay(50);
            var result = await DisplayPopUp.EntryOkCancel(Content as AbsoluteLayout, "Enter Group Name", "", "Group Name", "Add Packing List Group", "Cancel");

            if (result == null)
            {
                return;
            }

            result = result?.Trim();

            if (string.IsNullOrWhiteSpace(result))
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "No Group Added", "The Group was not added because the group name was blank.", "Close");
                return;
            }

            // Group names must be unique regardless of case across every group on this page.
            if(AllGroups.Any(w => w.GroupName.Equals(result, StringComparison.InvariantCultureIgnoreCase)))
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "No Group Added", "\"" + result + "\" group already exist.", "Close");
                return;
            }

            PackingListService.AddPackingGroup(PageId, result);

            var properties = new Dictionary<string, string>
                {
                    { "PageId + AddedGroupName", PageId + " " + result }
                };
            Analytics.TrackEvent("Packing List Group Added", properties);

            // The new group is added expanded at the end of AllGroups, so after the refresh it is
            // the last display group.
            AllGroups.Add(new PackingItemGroup(PageId, result) { Expanded = true });

            if(!AppSettings.FullApp)
            {
                AppSettings.RewardedAdPackingListCredits--;
            }

            UpdateListContent();

            // Because the new group is expanded, it holds at least the "Add Item" row, so index 0
            // exists.
            GroupedListView.ScrollTo(ExpandedGroups[ExpandedGroups.Count-1][0], ExpandedGroups[ExpandedGroups.Count - 1], ScrollToPosition.Start, true);
        }

        /// <summary>
        /// The sender must be a Button, or the cast throws. The item is removed only after the user
        /// confirms.
        /// </summary>
        private async void DeleteItem(object sender, EventArgs e)
        {
            var senderObject = (Button)sender;
            var itemToDelete = senderObject.CommandParameter as PackingItem;

            var result = await DisplayPopUp.GeneralOkCancel(Content as AbsoluteLayout, "Delete Packing Item?", "Are you sure you want to delete \n\n \"" + itemToDelete.ItemName + "\"", "Delete", "Cancel");

            if (result)
            {
                PackingListService.DeletePackingItem(itemToDelete);
                UpdateListContent();
            }
        }

        /// <summary>
        /// The pop-up lets the user both rename the item and choose a group. The duplicate check
        /// runs against the chosen group, case-insensitively, as in AddItem.
        /// </summary>
        private async void EditItemName(object sender, EventArgs e)
        {
            var senderObject = (ImageButton)sender;
            var itemToEdit = senderObject.CommandParameter as PackingItem;

            List<string> allGroups = AllGroups.Select(ag => ag.GroupName).ToList();

            var result = await DisplayPopUp.EditExistngItemNameEntryOkCancel(Content as AbsoluteLayout, allGroups, "Select A Group", itemToEdit.Group, "Edit Item Name", "", itemToEdit.ItemName, "Submit Edit", "Cancel");

            if (result == null)
            {
                return;
            }

            result.EditedItemName = result.EditedItemName?.Trim();

            if (string.IsNullOrWhiteSpace(result.EditedItemName))
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "No Item Edited", "The item was not edited because the item name was blank.", "Close");
                return;
            }

            var currentPackingItemGroup = AllGroups.FirstOrDefault(w => w.GroupName == result.SelectedGroupName);

            if (PackingListService.GetPackingItems(currentPackingItemGroup.GroupId).Any(a => a.Equals(result.EditedItemName, StringComparison.InvariantCultureIgnoreCase)) || currentPackingItemGroup.Any(a => a.ItemName.Equals(result.EditedItemName, StringComparison.InvariantCultureIgnoreCase)))
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "No Item Added", "\"" + result.EditedItemName + "\" already exist on the list.", "Close");
                return;
            }


            // The name to replace comes from the pop-up result, not from itemToEdit.
            PackingListService.EditPackingItem(currentPackingItemGroup.GroupId, result.ItemNameToEdit, result.EditedItemName);

            var properties = new Dictionary<string, string>
                {
                    { currentPackingItemGroup.GroupId, result.EditedItemName }
                };
            Analytics.TrackEvent("Packing List Item Added", properties);

            if(!AppSettings.FullApp)
            {
                // For non-premium users, an edit also spends a credit, the same as an addition.
                AppSettings.RewardedAdPackingListCredits--;
            }

            currentPackingItemGroup.Expanded = true;
            UpdateListContent();
        }

        private async void DeleteGroup_Clicked(object sender, EventArgs e)
        {
            var senderObject = (Button)sender;
            var groupToDelete = senderObject.CommandParameter as PackingItemGroup;

            // The service runs the confirmation and the store and AllGroups changes; the page only
            // refreshes afterwards.
            await PackingListService.DeleteGroupAndAllItems(Content as AbsoluteLayout, groupToDelete, AllGroups);

            UpdateListContent();
        }

        private async void EditGroupName_Clicked(object sender, EventArgs e)
        {
            var senderObject = (ImageButton)sender;
            var groupToEdit = senderObject.CommandParameter as PackingItemGroup;

            // The service gets AllGroups, so a rename can be applied to the page's group list
            // before the refresh.
            await PackingListService.EditGroupNameAndAllItems(Content as AbsoluteLayout, groupToEdit, AllGroups);

            UpdateListContent();
        }

        /// <summary>
        /// Toggles a group between expanded and collapsed. The tapped display group's index in
        /// ExpandedGroups is reused on AllGroups, which is valid because UpdateListContent builds
        /// both in the same order. For example, tapping the third header flips
        /// AllGroups[2].Expanded.
        /// </summary>
        void HeaderTapped(object sender, EventArgs args)
        {
            var imageButton = (ImageButton)sender;

            int indexOfGroup = ExpandedGroups.IndexOf((PackingItemGroup)imageButton.CommandParameter);

            AllGroups[indexOfGroup].Expanded = !AllGroups[indexOfGroup].Expanded;

            UpdateListContent();
        }

        private async void ShowListOptions(object sender, EventArgs e)
        {
            // Gives the options menu the page's layout, list view, collections and callbacks, so
            // it can add groups or items, refresh, or start PDF export from this page.
            await PackingListService.ShowPackingListOptions(new Models.PackingListOptionsModel
            {
                AbsoluteLayout = Content as AbsoluteLayout,
                GroupedListView = GroupedListView,
                PageId = PageId,
                ExpandedGroups = ExpandedGroups,
                AllGroups = AllGroups,
                AddGroupAction = AddGroup,
                AddItemAction = AddItem,
                UpdateListContentAction = UpdateListContent,
                GeneratePdfAction = GetUserSettingsForPdf
            });
        }

        /// <summary>
        /// Preloads an ad only when IsInUSA is true and an ad type is given; the PDF path passes
        /// None, so it gets the purchase option without an ad. Product details are fetched before
        /// the price is shown, and the overlay fades in from fully transparent.
        /// </summary>
        private async void ShowPurchasePopUp(AdTypeEnum adType)
        {
            if(interstitialAd.IsInUSA && adType != AdTypeEnum.None)
            {
                interstitialAd.InitializeInterstitialAd(adType);
            }

            //Get up to date pricing for the currently selected premium version
            var purchaseService = new Services.PurchaseService();
            await purchaseService.GetProductDetails();

            btnPurchase.Text = "Purchase Premium Version For " + AppSettings.ProductId199LocalizedPrice;

            await PurchaseOverlayLayout.FadeTo(0, 0);

            PurchaseOverlayLayout.IsVisible = true;

            await PurchaseOverlayLayout.FadeTo(1, 300);
        }

        private async void BtnPurchase_Clicked(object sender, EventArgs e)
        {
            bool proceedWithPurchase = true;

            // In one app configuration, the user must confirm before buying. Declining creates a
            // not-purchased result with a cancel message instead of calling the store.
            if (AppSettings.IsAlraFen)
            {
                //even though it is unlikely we found on IOS that users are buying the premium app for disneyland thinking that it works for disneyland as well, asking them to proceed to purchase helps prevent this.
                proceedWithPurchase = await DisplayPopUp.GeneralOkCancel(Content as AbsoluteLayout, "Cytera World Only", "You are about to purchase an app that only applies to Cytera World (Orlando, Florida). Please do not purchase this app for Disneyland (California), as the app does not apply to or include any content for it.", "Continue", "Cancel Purchase");
            }

            PurchaseResultsModel purchaseResults = new PurchaseResultsModel();

            if (proceedWithPurchase)
            {
                var purchaseService = new Services.PurchaseService();

                purchaseResults = await purchaseService.PurchaseApplication(activityIndicator, "Packing List");
            }
            else
            {
                purchaseResults.Purchased = false;
                purchaseResults.ResponseDialogMessage = "Purchase Canceled!";
            }

            // The overlay closes either way, but fades out first only after a purchase. The result
            // dialog is shown in every case.
            if (purchaseResults.Purchased)
            {
                await PurchaseOverlayLayout.FadeTo(0, 300);
                ClosePurchasePopUp();
            }
            else
            {
                ClosePurchasePopUp();
            }

            await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, purchaseResults.ResponseDialogTitle, purchaseResults.ResponseDialogMessage, "OK");
        }

        private async void BtnNoThankYou_Clicked(object sender, EventArgs e)
        {
            await PurchaseOverlayLayout.FadeTo(0, 300);
            ClosePurchasePopUp();
        }

        private void ShowIncludedWithPremium(object sender, EventArgs e)
        {
            Navigation.PushAsync(new PremiumDescriptionPage());
        }

        /// <summary>
        /// This method will check to see if the user has purchased Alrafen+ using a different Google Or Apple Account.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void CheckForPreviousPurchase(object sender, EventArgs e)
        {
            // On success, the overlay closes and a confirmation is shown. Otherwise the user may
            // send an email to the developer.
            var purchaseService = new Services.PurchaseService();

            bool wasItemPurchased = await purchaseService.WasItemPurchased();

            if (wasItemPurchased)
            {
                await PurchaseOverlayLayout.FadeTo(0, 300);
                ClosePurchasePopUp();

                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "Confirmed!", "Your purchase has been reinstated.", "OK");
            }
            else
            {
                //if user wants they can contact the developer for a resolution
                //This dialog box will appear when the droid user has an app installed that has alrafen+ purchased but they do not have a google account that has alrafen+ purchased
                //Also for the ios user if they have signed out of their Store Account via Settings > iTunes & Store.
                var responce = await DisplayPopUp.GeneralOkCancel(Content as AbsoluteLayout, "Purchase Not Found!", "We could not find your previous purchase would you like to contact the developer?", "Contact Developer", "No Thank You", btnStackOrientation: StackOrientation.Vertical);

                if (responce)
                {
                    await Services.EmailService.SendContactDeveloperEmail();
                }
            }
        }

        public void ShowHideActivityIndicator(bool showHide)
        {
            activityIndicator.IsVisible = showHide;
            activityIndicator.IsRunning = showHide;
        }

        /// <summary>
        /// Shows the spinner and polls IsLoaded every 500 ms while count is at most 60, for about
        /// 30 seconds at most. Example: if the ad loads after three polls, count is 3 and the ad is
        /// shown. A timeout returns false without showing anything.
        /// </summary>
        public async Task<bool> ShowInterstitialAd()
        {
            ShowHideActivityIndicator(true);

            int timeoutLimit = 60;
            int count = 0;
            while (!interstitialAd.IsLoaded && count <= timeoutLimit)
            {
                await Task.Delay(500);
                count++;
            }

            ShowHideActivityIndicator(false);

            if (count >= timeoutLimit)
            {
                return false;
            }
            else
            {
                await interstitialAd.StartInterstitialAd();

                return true;
            }
        }

        /// <summary>
        /// Hides the ad buttons and "or" text as well as the overlay. AddItem and AddGroup turn
        /// them back on only when IsInUSA is true, so each showing starts from a hidden state.
        /// </summary>
        private void ClosePurchasePopUp()
        {
            txtOr.IsVisible = false;
            btnWatchAdsPackingItem.IsVisible = false;
            btnWatchAdsPackingGroup.IsVisible = false;
            PurchaseOverlayLayout.IsVisible = false;
        }

        private async void BtnNoThankYou_Tapped(object sender, EventArgs e)
        {
            await PurchaseOverlayLayout.FadeTo(0, 300);
            ClosePurchasePopUp();
        }

        /// <summary>
        /// The overlay is closed before the ad plays. AddGroup runs again only if a credit was
        /// granted, and the gate then passes.
        /// </summary>
        private async void btnWatchAdsPackingGroup_Clicked(object sender, EventArgs e)
        {
            ClosePurchasePopUp();

            bool rewardAd = await ShowAdAndRewardCredit();

            if (rewardAd)
            {
                AddGroup();
            }
        }

        private async void btnWatchAdsPackingItem_Clicked(object sender, EventArgs e)
        {
            ClosePurchasePopUp();

            bool rewardAd = await ShowAdAndRewardCredit();

            if (rewardAd)
            {
                // Replays the saved sender, so an add started from a group's "Add Item" row keeps
                // that group preselected.
                AddItem_Clicked(tempSender, tempEventArgs);
            }
        }

        /// <summary>
        /// A credit is added only when the ad was shown; any failure shows a generic retry message
        /// and returns false.
        /// </summary>
        private async Task<bool> ShowAdAndRewardCredit()
        {
            bool rewardAd = await ShowInterstitialAd();

            if (!rewardAd)
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "", "Something went wrong, please try again.", "Close");
            }
            else
            {
                AppSettings.RewardedAdPackingListCredits++;
            }

            return rewardAd;
        }

        /// <summary>
        /// Clears the selection after a tap, so no row stays selected and the same row can be
        /// tapped again.
        /// </summary>
        void GroupedListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            ((ListView)sender).SelectedItem = null;
        }

        void AddGroup_Clicked(object sender, EventArgs e)
        {
            AddGroup();
        }

        private void myBackButton_Clicked(object sender, EventArgs e)
        {
            // Runs on the main thread. It calls OnBackButtonPressed first, then pops this page.
            Device.BeginInvokeOnMainThread(async () =>
            {
                OnBackButtonPressed();
                await Navigation.PopAsync();
                return;
            });
        }

        private async void PrintButton_Clicked(object sender, EventArgs e)
        {
            GetUserSettingsForPdf();
        }

        /// <summary>
        /// The first use clears the "new" badge for good. Non-premium users get the purchase
        /// overlay without an ad offer and stop here.
        /// </summary>
        private async void GetUserSettingsForPdf()
        {
            if (!PdfSettings.UserHasUsedPrintPdf)
            {
                PdfSettings.UserHasUsedPrintPdf = true;
                PrintButtonNewBadge.BadgeText = "";
            }

            if(!AppSettings.FullApp)
            {
                ShowPurchasePopUp(AdTypeEnum.None);
                return;
            }

            PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.StorageWrite>();
            if (status != PermissionStatus.Granted)
            {
                // Explains the need for permission, then starts the request without awaiting it.
                // The loop below polls the status every 500 ms and returns silently after more
                // than 60 seconds.
                await Services.DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "Required!", AppSettings.CurrentAppNameText + " needs permission to the save files on this device to use this feature.", "OK");
                Permissions.RequestAsync<Permissions.StorageWrite>();

                TimeSpan timeToWait = TimeSpan.Zero;
                while (await Permissions.CheckStatusAsync<Permissions.StorageWrite>() != PermissionStatus.Granted)
                {
                    await Task.Delay(500);
                    timeToWait = timeToWait.Add(TimeSpan.FromMilliseconds(500));

                    if (timeToWait.TotalSeconds > 60)
                    {
                        //giveup
                        return;
                    }
                }
            }

            List<string> packingListNames = new List<string>();

            foreach(var packingItemGroup in PackingListService.GetAll3ListsGroupNames())
            {
                packingListNames.Add(packingItemGroup.GroupName);
            }

            // All group names from the three lists are preselected before the settings pop-up
            // opens. Generation runs only if the pop-up returns true.
            PdfSettings.SelectedLists = packingListNames;
            if (await Services.DisplayPopUp.PdfSettingsCancel(Content as AbsoluteLayout))
            {
                PrepPdfSettingsForGeneration();
            }
        }

        /// <summary>
        /// Shows the spinner, generates the PDF from every list's groups and items, opens the
        /// viewer only when a file path was set, then hides the spinner.
        /// </summary>
        private async void PrepPdfSettingsForGeneration()
        {
            activityIndicator.IsRunning = true;
            activityIndicator.IsVisible = true;

            AlraFen.Services.PdfService.GeneratePdf(PackingListService.GetAll3ListsGroupsWithItems());

            if (!string.IsNullOrWhiteSpace(PdfSettings.PackingListPdfFilePath))
            {
                await Navigation.PushAsync(new PdfViewerPage());
            }

            activityIndicator.IsRunning = false;
            activityIndicator.IsVisible = false;
        }
    }
}
