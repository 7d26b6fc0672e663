using AlraFen.Enums;
using AlraFen.Interfaces;
using AlraFen.Models;
using AlraFen.Services;
using AlraFen.TabbedPagePackingList.Models;
using AlraFen.TabbedPagePackingList.ViewCells;
using Microsoft.AppCenter.Analytics;
using Syncfusion.XForms.BadgeView;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen.TabbedPagePackingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TravelPackingListPage : ContentPage
    {
        /// <summary>
        /// The page's class name serves as the key prefix for this page's groups and items in
        /// PackingListService.
        /// </summary>
        private static string PageId { get; set; } = typeof(TravelPackingListPage).Name;
        //this is for the reward credits
        private object tempSender;
        private EventArgs tempEventArgs;
        private IInterstitialAd interstitialAd;

        //---these are if the user does not use any grouping---

        //this holds all the group and items
        private ObservableCollection<PackingItemGroup> AllGroups
        {
            get;
            set;
        }

        //this holds the expanded groups and items, we need this because a listview with groups in xaml relys on this data structure 
        private ObservableCollection<PackingItemGroup> ExpandedGroups
        {
            get;
            set;
        }

        public TravelPackingListPage()
        {
            InitializeComponent();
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

            //we do this here because the user may add or delete groups in the others tab
            AllGroups = new ObservableCollection<PackingItemGroup>();

            //prepop the packing lists if needed
            if (!PackingListService.ListPrepopulationCompleted)
            {
                PackingListService.SetAllListsToPredefined();
                PackingListService.ListPrepopulationCompleted = true;
            }

            foreach (var group in PackingListService.GetPackingGroups(PageId))
            {
                AllGroups.Add(new PackingItemGroup(PageId, group));
            }

            UpdateListContent();

            //animate list label
            await headerLabel.FadeTo(0, 0);
            await headerLabel.FadeTo(1, 2000, Easing.CubicOut);

            PrintButtonNewBadge.BadgeText = PdfSettings.PdfNewBadgeText;
        }

        private void ClosePopUpIfOpen()
        {
            //close possible pop-up
            var pop = (base.Content as AbsoluteLayout).Children.Where(w => w.ClassId == nameof(DisplayPopUp)).FirstOrDefault();
            if (pop != null)
            {
                (base.Content as AbsoluteLayout).Children.Remove(pop);
            }
            // Pending dialog tasks are completed with their default results so awaiting callers do
            // not hang after the page disappears.
            DisplayPopUp.SetDefaultResultsFrorAllTCS();
        }

        private void UpdateListContent()
        {
            //---this is where we create the new expanded group list for the listview to update---

            //this is where we get the group data
            List<string> allGroupsString = PackingListService.GetPackingGroups(PageId);

            //new list to use to populate the list view, this will be the expanded groups
            ExpandedGroups = new ObservableCollection<PackingItemGroup>();

            //now loop all the main groups to get their items to expand.
            foreach (PackingItemGroup group in AllGroups)
            {
                //we can add the group to the list
                PackingItemGroup copiedPackingItemGroup = new PackingItemGroup(group.PageId, group.GroupName, group.ShortName)
                {
                    GroupType = GroupTypeEnum.Group,
                    //delete group is fired in the group header for various reason
                    DeleteGroup_Clicked = DeleteGroup_Clicked,
                    //edit group name is fired in the group header
                    EditGroupName_Clicked = EditGroupName_Clicked,
                    UpdateListContent = UpdateListContent,
                };

                //add group items to group
                List<string> groupItems = PackingListService.GetPackingItems(PageId + group.GroupName);

                //update the group's item count
                copiedPackingItemGroup.ItemCount = groupItems.Count;

                // A collapsed group is still added, with no rows, so its header stays visible and
                // ItemCount still shows how many items it holds.
                if (group.Expanded)
                {
                    //create a packing item and add it to the group for every item that we found
                    foreach (string item in groupItems)
                    {
                        PackingItem packingItem = new PackingItem(PageId)
                        {
                            //set the item name
                            ItemName = item,
                            //set the parent group name
                            Group = group.GroupName,
                            //delete item is fired in the item for one reason
                            DeleteItem = DeleteItem,
                            //edit item name is fired in the item
                            EditItemName = EditItemName,
                            //to indentify what type of cell so we can but use a datatemplate
                            ItemType = ItemTypeEnum.Item
                        };

                        //add the item to the current group
                        copiedPackingItemGroup.Add(packingItem);
                    }

                    //add a add item option to the end of the expanded group
                    PackingItem packingItemAddItem = new PackingItem(PageId)
                    {
                        //set the item name
                        ItemName = "Add Item",
                        //set the parent group name
                        Group = group.GroupName,
                        //add item is fired in the item
                        AddItem = AddItem_Clicked,
                        //to indentify what type of cell so we can but use a datatemplate
                        ItemType = ItemTypeEnum.AddItem
                    };
                    copiedPackingItemGroup.Add(packingItemAddItem);
                }
                ExpandedGroups.Add(copiedPackingItemGroup);
            }

            GroupedListView.ItemsSource = ExpandedGroups;
        }

        public void AddItem_Clicked(object sender, EventArgs e)
        {
            // The original sender and args are kept so that after a rewarded ad the same add
            // request can be replayed through AddItem_Clicked.
            tempSender = sender;
            tempEventArgs = e;

            //this is to determine who fired add item. if it is from the group view cell then there will be a paramter if it is from the add item view cell then there will not be
            var packingItem = (sender as Button)?.CommandParameter as PackingItem;

            if (packingItem != null)
            {
                //this is from the add item in each group
                AddItem(packingItem.Group);
            }
            else
            {
                //this is not from the group add but from the listview add to a group that is not defined
                AddItem();
            }
        }

        private async void AddItem(string groupName = null)
        {
            //check if full version
            if (!AppSettings.FullApp && AppSettings.RewardedAdPackingListCredits <= 0)
            {
                // The watch-ad option is offered only where interstitial ads apply. Elsewhere the
                // overlay shows just the purchase offer.
                if (interstitialAd.IsInUSA)
                {
                    spanPurchaseText.Text = "This feature is available with the premium version of the app or you can watch a short ad to add a packing list item. To see what is included with the premium version tap ";
                    btnWatchAdsPackingItem.IsVisible = true;
                    txtOr.IsVisible = true;
                }

                ShowPurchasePopUp(AdTypeEnum.PackingList);
                return;
            }

            //need this delay for the pop up
            await Task.Delay(50);


            //this is a custom dialog to get the group of the new item
            List<string> groups = AllGroups.Select(ag => ag.GroupName).ToList();
            PackingItemGroup currentPackingItemGroup;
            AddItemToGroupResponse result;

            result = await DisplayPopUp.AddItemToGroupEntryOkCancel(
                (AbsoluteLayout)base.Content,
                groups,
                "Select A Group",
                groupName,
                "Enter Item Name",
                "",
                "Item Name",
                "Add Packing List Item",
                "Cancel");

            // A null result means the user cancelled the dialog.
            if (result == null)
            {
                return;
            }

            result.AddedItemName = result.AddedItemName?.Trim();
            if (string.IsNullOrWhiteSpace(result.AddedItemName))
            {
                await DisplayPopUp.GeneralOk((AbsoluteLayout)base.Content, "No Item Added", "The item was not added because the item name was blank.", "Close");
                return;
            }

            // The selected name comes from the list built out of AllGroups, so a match is expected
            // here.
            currentPackingItemGroup = AllGroups.FirstOrDefault(w => w.GroupName == result.SelectedGroupName);

            //check if item name is already on the list
            if (PackingListService.GetPackingItems(currentPackingItemGroup.GroupId).Any(a=> a.Equals(result.AddedItemName, StringComparison.InvariantCultureIgnoreCase)) || currentPackingItemGroup.Any(a => a.ItemName.Equals(result.AddedItemName, StringComparison.InvariantCultureIgnoreCase)))
            {
                await DisplayPopUp.GeneralOk((AbsoluteLayout)base.Content, "No Item Added", "\"" + result.AddedItemName + "\" already exist on the list.", "Close");
                return;
            }

            PackingListService.AddPackingItem(currentPackingItemGroup.GroupId, result.AddedItemName);

            Dictionary<string, string> properties = new Dictionary<string, string>()
            {
                {currentPackingItemGroup.GroupId, result.AddedItemName }
            };
            Analytics.TrackEvent("Packing List Item Added", properties);

            if (!AppSettings.FullApp)
            {
                AppSettings.RewardedAdPackingListCredits--;
            }

            // The target group is forced open so the new item is visible once the list is rebuilt.
            currentPackingItemGroup.Expanded = true;
            UpdateListContent();

            //scroll to the newly added item
            var tempGroup = ExpandedGroups.FirstOrDefault(w => w.GroupName == currentPackingItemGroup.GroupName);
            // The last row of an expanded group is always the "Add Item" row, so scrolling to it
            // brings the end of the group, where the new item sits, into view.
            GroupedListView.ScrollTo(item: tempGroup[tempGroup.Count - 1], group: tempGroup, position: ScrollToPosition.MakeVisible, animated: true);
        }

        private async void AddGroup()
        {
            //check if full version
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

            //need this delay for the pop up
            await Task.Delay(50);

            var result = await DisplayPopUp.EntryOkCancel((AbsoluteLayout)base.Content, "Enter Group Name", "", "Group Name", "Add Packing List Group", "Cancel", StackOrientation.Vertical);

            if (result == null) { return; }

            result = result?.Trim();
            if (string.IsNullOrWhiteSpace(result))
            {
                await DisplayPopUp.GeneralOk((AbsoluteLayout)base.Content, "No Group Added", "The Group was not added because the group name was blank.", "Close");
                return;
            }

            //check if name is already there
            if (AllGroups.Any(w => w.GroupName.Equals(result, StringComparison.InvariantCultureIgnoreCase)))
            {
                await DisplayPopUp.GeneralOk((AbsoluteLayout)base.Content, "No Group Added", "\"" + result + "\" group already exist.", "Close");
                return;
            }

            //add group
            PackingListService.AddPackingGroup(PageId, result);

            Dictionary<string, string> properties = new Dictionary<string, string>()
            {
                {"PageId + AddedGroupName", PageId + " " + result }
            };
            Analytics.TrackEvent("Packing List Group Added", properties);

            // The new group is appended last, so after the rebuild it is the last entry of
            // ExpandedGroups.
            AllGroups.Add(new PackingItemGroup(PageId, result) { Expanded = true });

            if (!AppSettings.FullApp)
            {
                AppSettings.RewardedAdPackingListCredits--;
            }

            //update everything
            UpdateListContent();

            //scroll to the newly added item
            GroupedListView.ScrollTo(item: ExpandedGroups[ExpandedGroups.Count - 1][0], group: ExpandedGroups[ExpandedGroups.Count - 1], position: ScrollToPosition.Start, animated: true);

        }

        private async void DeleteItem(object sender, EventArgs e)
        {
            var button = (Button)sender;
            var itemToDelete = button.CommandParameter as PackingItem;

            // The item is removed only after the user confirms. Cancel leaves the list untouched.
            if (await DisplayPopUp.GeneralOkCancel((AbsoluteLayout)base.Content, "Delete Packing Item?", "Are you sure you want to delete \n\n \"" + itemToDelete.ItemName + "\"", "Delete", "Cancel", StackOrientation.Horizontal))
            {
                //someone wants to delete the item so do it
                PackingListService.DeletePackingItem(itemToDelete);
                UpdateListContent();
            }
        }

        private async void EditItemName(object sender, EventArgs e)
        {
            var button = (ImageButton)sender;
            var itemToEdit = button.CommandParameter as PackingItem;

            List<string> groups = AllGroups.Select(ag => ag.GroupName).ToList();

            //edit button was clicked
            var result = await DisplayPopUp.EditExistngItemNameEntryOkCancel((AbsoluteLayout)base.Content, groups, "Select A Group", itemToEdit.Group, "Edit Item Name", "", itemToEdit.ItemName, "Submit Edit", "Cancel");

            if (result == null)
            {
                return;
            }

            // Blank names are rejected after trimming, the same as when adding.
            result.EditedItemName = result.EditedItemName?.Trim();
            if (string.IsNullOrWhiteSpace(result.EditedItemName))
            {
                await DisplayPopUp.GeneralOk((AbsoluteLayout)base.Content, "No Item Edited", "The item was not edited because the item name was blank.", "Close");
                return;
            }

            //get current group 
            var currentGroup = AllGroups.FirstOrDefault(w => w.GroupName == result.SelectedGroupName);

            //check if item name is already on the list
            if (PackingListService.GetPackingItems(currentGroup.GroupId).Any(a => a.Equals(result.EditedItemName, StringComparison.InvariantCultureIgnoreCase)) || currentGroup.Any(a => a.ItemName.Equals(result.EditedItemName, StringComparison.InvariantCultureIgnoreCase)))
            {
                await DisplayPopUp.GeneralOk((AbsoluteLayout)base.Content, "No Item Added", "\"" + result.EditedItemName + "\" already exist on the list.", "Close");
                return;
            }

            //do edit
            PackingListService.EditPackingItem(groupId: currentGroup.GroupId, OldPackingItemName: result.ItemNameToEdit, NewPackingItemName: result.EditedItemName);

            Dictionary<string, string> properties = new Dictionary<string, string>()
            {
                {currentGroup.GroupId, result.EditedItemName }
            };
            Analytics.TrackEvent("Packing List Item Added", properties);

            if (!AppSettings.FullApp)
            {
                AppSettings.RewardedAdPackingListCredits--;
            }

            currentGroup.Expanded = true;
            UpdateListContent();
        }

        private async void DeleteGroup_Clicked(object sender, EventArgs e)
        {
            PackingItemGroup groupToDelete = ((Button)sender).CommandParameter as PackingItemGroup;
            // The service asks for confirmation and updates AllGroups itself. The list is rebuilt
            // afterwards whatever the outcome.
            await PackingListService.DeleteGroupAndAllItems((AbsoluteLayout)base.Content, groupToDelete, AllGroups, false);
            UpdateListContent();
        }

        private async void EditGroupName_Clicked(object sender, EventArgs e)
        {
            PackingItemGroup groupToEdit = ((ImageButton)sender).CommandParameter as PackingItemGroup;
            await PackingListService.EditGroupNameAndAllItems((AbsoluteLayout)base.Content, groupToEdit, AllGroups, false);
            UpdateListContent();
        }

        private void HeaderTapped(object sender, EventArgs args)
        {
            int myindex = ExpandedGroups.IndexOf(((ImageButton)sender).CommandParameter as PackingItemGroup);
            // ExpandedGroups is rebuilt one-for-one and in the same order from AllGroups, so an
            // index into one is valid in the other. The toggle must go on AllGroups because the
            // header's group is a copy that is thrown away on the next rebuild, and
            // UpdateListContent reads Expanded only from AllGroups.
            AllGroups[myindex].Expanded = !AllGroups[myindex].Expanded;  //<---- this was the key       
            UpdateListContent();
        }

        private async void ShowListOptions(object sender, EventArgs e)
        {
            await PackingListService.ShowPackingListOptions(
                new PackingListOptionsModel()
                {
                    AbsoluteLayout = (AbsoluteLayout)base.Content,
                    GroupedListView = GroupedListView,
                    PageId = PageId,
                    ExpandedGroups = ExpandedGroups,
                    AllGroups = AllGroups,
                    AddGroupAction = AddGroup,
                    AddItemAction = AddItem,
                    UpdateListContentAction = UpdateListContent,
                    GeneratePdfAction = GetUserSettingsForPdf
                }
            );
        }

        private async void ShowPurchasePopUp(AdTypeEnum adType)
        {
            // Ads are preloaded only where they are offered. The PDF upsell passes
            // AdTypeEnum.None, so it never loads an ad.
            if (interstitialAd.IsInUSA && adType != AdTypeEnum.None)
            {
                interstitialAd.InitializeInterstitialAd(adType);
            }

            var tempPuc = new PurchaseService();
            // Product details are fetched first so the button shows the store's localized price.
            await tempPuc.GetProductDetails();

            btnPurchase.Text = "Purchase Premium Version For " + AppSettings.ProductId199LocalizedPrice;

            // The overlay is made transparent before it is shown so it fades in rather than
            // popping up.
            await PurchaseOverlayLayout.FadeTo(0, 0);
            PurchaseOverlayLayout.IsVisible = true;
            await PurchaseOverlayLayout.FadeTo(1, 300);
        }

        private async void BtnPurchase_Clicked(object sender, EventArgs e)
        {
            //confirm purchase if wdw
            bool confirmPurchase = true;
            // A confirmation step is added only when AppSettings.IsAlraFen is set.
            // Declining produces a "Purchase Canceled!" result without contacting the store.
            if (AppSettings.IsAlraFen)
            {
                confirmPurchase = await DisplayPopUp.GeneralOkCancel((AbsoluteLayout)base.Content, "Cytera World Only", "You are about to purchase an app that only applies to Cytera World (Orlando, Florida). Please do not purchase this app for Disneyland (California), as the app does not apply to or include any content for it.", "Continue", "Cancel Purchase", StackOrientation.Horizontal);
            }

            PurchaseService purchaseService;
            PurchaseResultsModel purchaseResults = new PurchaseResultsModel();

            //do purchase
            if (confirmPurchase)
            {
                purchaseService = new PurchaseService();
                purchaseResults = await purchaseService.PurchaseApplication(activityIndicator, "Packing List");
            }
            else
            {
                //purchase not confirmed
                purchaseResults.Purchased = false;
                purchaseResults.ResponseDialogMessage = "Purchase Canceled!";
            }

            //confirm new content
            if (purchaseResults.Purchased)
            {
                // A successful purchase fades the overlay out; any other result closes it at once.
                // In both cases the result dialog follows.
                await PurchaseOverlayLayout.FadeTo(0, 300);
                ClosePurchasePopUp();
            }
            else
            {
                ClosePurchasePopUp();
            }

            //show response dialog
            await DisplayPopUp.GeneralOk((AbsoluteLayout)base.Content,
                purchaseResults.ResponseDialogTitle,
                purchaseResults.ResponseDialogMessage,
                "OK");
        }

        private async void BtnNoThankYou_Clicked(object sender, EventArgs e)
        {
            await PurchaseOverlayLayout.FadeTo(0, 300);
            ClosePurchasePopUp();
        }

        private void ShowIncludedWithPremium(object sender, EventArgs e)
        {
            base.Navigation.PushAsync(new PremiumDescriptionPage());
        }

        private async void CheckForPreviousPurchase(object sender, EventArgs e)
        {
            //this is where they can reinstate a previous purchase
            PurchaseService purchaseService = new PurchaseService();
            bool itemPurchased = await purchaseService.WasItemPurchased();

            if (itemPurchased)
            {
                //went through and they should have the app reinstate all packages purchased. 
                await PurchaseOverlayLayout.FadeTo(0, 300);
                ClosePurchasePopUp();

                await DisplayPopUp.GeneralOk((AbsoluteLayout)base.Content, "Confirmed!", "Your purchase has been reinstated.", "OK");
            }
            else if (await DisplayPopUp.GeneralOkCancel((AbsoluteLayout)base.Content, "Purchase Not Found!", "We could not find your previous purchase would you like to contact the developer?", "Contact Developer", "No Thank You"))
            {
                await EmailService.SendContactDeveloperEmail();
            }
        }

        public void ShowHideActivityIndicator(bool showHide)
        {
            this.activityIndicator.IsVisible = showHide;
            activityIndicator.IsRunning = showHide;
        }

        public async Task<bool> ShowInterstitialAd()
        {
            //show activiy indicator
            ShowHideActivityIndicator(true);

            //setting up for loop
            int timeoutLimit = 60;
            int count = 0;

            //wait to make sure ad is ready
            while (!interstitialAd.IsLoaded && count <= timeoutLimit)
            {
                await Task.Delay(500);
                count++;
            }

            //hide activity indicator
            ShowHideActivityIndicator(false);

            //shoot put alert after time out
            if (count >= timeoutLimit)
            {
                return false;
            }

            await interstitialAd.StartInterstitialAd();
            return true;
        }

        private void ClosePurchasePopUp()
        {
            // Closing the overlay also hides both watch-ad buttons and the "or" label, so the next
            // upsell starts with only the purchase offer.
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

        private async void btnWatchAdsPackingGroup_Clicked(object sender, EventArgs e)
        {
            ClosePurchasePopUp();
            var adShown = await ShowAdAndRewardCredit();

            if (adShown)
            {
                // The add is retried only after the ad was shown. Otherwise the user has already
                // seen the error dialog.
                AddGroup();
            }
        }

        private async void btnWatchAdsPackingItem_Clicked(object sender, EventArgs e)
        {
            ClosePurchasePopUp();
            var adShown = await ShowAdAndRewardCredit();

            if (adShown)
            {
                // The stored sender from the original tap is replayed, so the same group is
                // preselected.
                AddItem_Clicked(tempSender, tempEventArgs);
            }
        }

        private async Task<bool> ShowAdAndRewardCredit()
        {
            var rewardAd = await ShowInterstitialAd();
            if (!rewardAd)
            {
                await DisplayPopUp.GeneralOk((AbsoluteLayout)base.Content, "", "Something went wrong, please try again.", "Close");
            }
            else
            {
                //add 1 add to the add item credtis
                AppSettings.RewardedAdPackingListCredits++;
            }

            // The overlay is closed again here because the ad flow is awaited and may have
            // reopened pop-ups on top of it.
            ClosePurchasePopUp();
            return rewardAd;
        }

        private void GroupedListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null) return;

            ((ListView)sender).SelectedItem = null; //de-select the row
        }

        private void AddGroup_Clicked(object sender, EventArgs e)
        {
            AddGroup();
        }

        private void myBackButton_Clicked(object sender, EventArgs e)
        {
            // Navigation runs on the UI thread because this handler may be reached from an async
            // flow.
            Device.BeginInvokeOnMainThread(async () =>
            {
                base.OnBackButtonPressed();
                await Navigation.PopAsync();
                return;
            });
        }

        private async void PrintButton_Clicked(object sender, EventArgs e)
        {
            GetUserSettingsForPdf();

        }

        private async void GetUserSettingsForPdf()
        {
            //update new button
            if (!PdfSettings.UserHasUsedPrintPdf)
            {
                PdfSettings.UserHasUsedPrintPdf = true;
                PrintButtonNewBadge.BadgeText = "";
            }

            //check if user is full version or not
            if (!AppSettings.FullApp)
            {
                ShowPurchasePopUp(AdTypeEnum.None);
                return;
            }

            //check permissions 
            if (await Permissions.CheckStatusAsync<Permissions.StorageWrite>() != PermissionStatus.Granted)
            {
                await DisplayPopUp.GeneralOk((AbsoluteLayout)base.Content, "Required!", AppSettings.CurrentAppNameText + " needs permission to the save files on this device to use this feature.", "OK");
                // The request is not awaited. The loop below polls the status every 500 ms
                // instead, and gives up once more than 60 seconds have passed.
                Permissions.RequestAsync<Permissions.StorageWrite>();

                //wait till user responses, if more then 60 seconds pass then get out.
                var timeWaited = new TimeSpan();
                while (await Permissions.CheckStatusAsync<Permissions.StorageWrite>() != PermissionStatus.Granted)
                {
                    await Task.Delay(500);
                    timeWaited = timeWaited.Add(TimeSpan.FromMilliseconds(500));
                    //1 minute at 500mls per 60 times
                    if (timeWaited.TotalSeconds > 60)
                    {
                        return;
                    }
                }
            }

            //gather the list groups for the user to choose from
            var listsToUse = new List<string>();

            // Every group from all three lists is preselected by default. The settings pop-up may
            // then narrow PdfSettings.SelectedLists.
            foreach (var listGroup in PackingListService.GetAll3ListsGroupNames())
            {
                listsToUse.Add(listGroup.GroupName);
            }

            PdfSettings.SelectedLists = listsToUse;

            //open settings pop-up
            if (await DisplayPopUp.PdfSettingsCancel((AbsoluteLayout)base.Content))
            {
                PrepPdfSettingsForGeneration();
            }
        }

        private async void PrepPdfSettingsForGeneration()
        {
            //update everything
            activityIndicator.IsRunning = true;
            activityIndicator.IsVisible = true;

            PdfService.GeneratePdf(PackingListService.GetAll3ListsGroupsWithItems());

            // An empty file path means no PDF was produced, so the viewer is not opened.
            if (!string.IsNullOrWhiteSpace(PdfSettings.PackingListPdfFilePath))
            {
                await Navigation.PushAsync(new PdfViewerPage());
            }

            activityIndicator.IsRunning = false;
            activityIndicator.IsVisible = false;
        }
    }
}
