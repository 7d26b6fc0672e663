/*
 * Shows the essentials packing list as a grouped, collapsible list whose groups and items are
 * stored through PackingListService under keys built from this page's type name. OnAppearing
 * rebuilds AllGroups, which holds the groups and their expanded flags, from storage.
 * UpdateListContent then regenerates ExpandedGroups, the collection bound to GroupedListView, and
 * wires each row's events back to this page's handlers. Every add, edit, delete or header tap ends
 * by calling it again. Without the full app, adding spends a credit; when none remain, a purchase
 * overlay can offer an interstitial ad for one more credit.
 */
using AlraFen.Enums;
using AlraFen.Interfaces;
using AlraFen.Models;
using AlraFen.Services;
using AlraFen.TabbedPagePackingList.Models;
using AlraFen.TabbedPagePackingList.ViewCells;
using Microsoft.AppCenter.Analytics;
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
    public partial class EssentialsPackingListPage : ContentPage
    {
        /// <summary>
        /// Hold the sender and args of the last AddItem_Clicked call so
        /// btnWatchAdsPackingItem_Clicked can replay it after an ad; a null sender makes the replay
        /// open the dialog with no preselected group.
        /// </summary>
        private object tempSender;
        private EventArgs tempEventArgs;
        /// <summary>
        /// The page's type name, used as the group key in PackingListService; item lists are keyed
        /// by this value followed directly by the group name.
        /// </summary>
        private static string PageId = typeof(EssentialsPackingListPage).Name;
        /// <summary>
        /// UpdateListContent assigns a new collection here on every call instead of clearing the
        /// old one, so a reference taken earlier is not the collection bound afterwards.
        /// </summary>
        private ObservableCollection<PackingItemGroup> ExpandedGroups = new ObservableCollection<PackingItemGroup>();
        private IInterstitialAd interstitialAd;
        /// <summary>
        /// Group order and each group's Expanded flag live here; UpdateListContent builds
        /// ExpandedGroups by walking this collection in order, so index i in one matches index i in
        /// the other, which HeaderTapped depends on.
        /// </summary>
        private ObservableCollection<PackingItemGroup> AllGroups;

        /// <summary>
        /// The interstitial ad service comes from DependencyService, so the platform project
        /// supplies it; it answers IsInUSA, loads and shows ads.
        /// </summary>
        public EssentialsPackingListPage()
        {
            InitializeComponent();
            interstitialAd = DependencyService.Get<IInterstitialAd>();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Removes a DisplayPopUp still on the layout when the page is hidden, then resets the
            // popups' pending results through DisplayPopUp.
            ClosePopUpIfOpen();
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // New PackingItemGroup objects are made on each appearance, so expanded state held by
            // the previous objects is not reused.
            AllGroups = new ObservableCollection<PackingItemGroup>();

            //Prepopulate first time application is opened on device
            if (!PackingListService.ListPrepopulationCompleted)
            {
                // Fills the lists with predefined content once per device; the flag set right
                // after keeps later appearances from overwriting user edits.
                PackingListService.SetAllListsToPredefined();
                PackingListService.ListPrepopulationCompleted = true;
            }

            //Get a list of group titles "Toiletries, Souvineirs, Costomes, Etc" etc.
            var groups = PackingListService.GetPackingGroups(PageId);

            foreach (var group in groups)
            {
                AllGroups.Add(new PackingItemGroup(PageId, group));
            }

            // The list is built before any await, so it is already showing while the feature popup
            // and header fade run.
            UpdateListContent();

            PrintButtonNewBadge.BadgeText = PdfSettings.PdfNewBadgeText;

            // The printable-list popup appears on every visit until GetUserSettingsForPdf sets
            // UserHasUsedPrintPdf, and awaiting it delays the header fade until it is dismissed.
            if (!PdfSettings.UserHasUsedPrintPdf)
            {
                await DisplayPopUp.NewFeatureCancel(Content as AbsoluteLayout, "Packing Lists Are Now Printable!");
                Analytics.TrackEvent("Printable Packing List PopUp");
            }

            // Opacity is set to 0 instantly, then faded to 1 over 2000 ms with CubicOut easing.
            await headerLabel.FadeTo(0, 0);
            await headerLabel.FadeTo(1, 2000, Easing.CubicOut);
        }

        void ClosePopUpIfOpen()
        {
            // Popups are found by ClassId equal to DisplayPopUp's type name; FirstOrDefault means
            // one such view is removed per call.
            View view = (Content as AbsoluteLayout).Children
                .Where(w => w.ClassId == typeof(DisplayPopUp).Name)
                .FirstOrDefault();

            if (view != null)
            {
                (Content as AbsoluteLayout).Children.Remove(view);
            }

            DisplayPopUp.SetDefaultResultsFrorAllTCS();
        }

        /// <summary>
        /// Rebuilds the whole display from AllGroups. Each group becomes a fresh PackingItemGroup
        /// with its name, short name, handlers and item count. Expanded groups also get one row per
        /// stored item and a trailing Add Item row. Handlers attached in earlier calls stay on the
        /// discarded objects.
        /// </summary>
        void UpdateListContent()
        {
            var allGroups = PackingListService.GetPackingGroups(PageId);
            ExpandedGroups = new ObservableCollection<PackingItemGroup>();

            foreach (var group in AllGroups)
            {
                PackingItemGroup packingGroup = new PackingItemGroup(group.PageId, group.GroupName, group.ShortName);
                packingGroup.GroupType = GroupTypeEnum.Group;
                packingGroup.DeleteGroup_Clicked += DeleteGroup_Clicked;
                packingGroup.EditGroupName_Clicked += EditGroupName_Clicked;
                // Lets a group ask the page to rebuild the list after it changes itself.
                packingGroup.UpdateListContent += UpdateListContent;

                // For a group named "Toiletries", the key is "EssentialsPackingListPage" followed
                // by "Toiletries". ItemCount is set even for collapsed groups, so a header can
                // show the count without any child rows.
                var allItems = PackingListService.GetPackingItems(PageId + group.GroupName);
                packingGroup.ItemCount = allItems.Count;

                // Collapsed groups are added with no child rows, which is how collapsing hides
                // items.
                if (group.Expanded)
                {
                    //generate individual items to add to expand group
                    foreach (var item in allItems)
                    {
                        PackingItem packignItem = new PackingItem(PageId)
                        {
                            ItemName = item,
                            Group = group.GroupName
                        };
                        packignItem.DeleteItem += DeleteItem;
                        packignItem.EditItemName += EditItemName;
                        packignItem.ItemType = ItemTypeEnum.Item;
                        packingGroup.Add(packignItem);
                    }

                    //final item on each group to add new item
                    PackingItem addItem = new PackingItem(PageId) { ItemName = "Add Item", Group = group.GroupName };
                    addItem.AddItem += AddItem_Clicked;
                    addItem.ItemType = ItemTypeEnum.AddItem;
                    packingGroup.Add(addItem);
                }

                ExpandedGroups.Add(packingGroup);
            }

            // Assigning a new ItemsSource makes the ListView reload every row.
            GroupedListView.ItemsSource = ExpandedGroups;
        }

        /// <summary>
        /// With a sender, the Add Item button's CommandParameter supplies the group to preselect in
        /// the dialog. With a null sender, for example when replayed before any click, the dialog
        /// opens with no group chosen.
        /// </summary>
        public void AddItem_Clicked(object sender, EventArgs e)
        {
            tempSender = sender;
            tempEventArgs = e;

            PackingItem item = null;

            if (tempSender != null)
            {
                item = (sender as Button).CommandParameter as PackingItem;
            }

            if (item != null)
            {
                AddItem(item.Group);
            }
            else
            {
                AddItem();
            }
        }

        /// <summary>
        /// groupName preselects a group in the dialog, and null leaves the choice to the user.
        /// ShowListOptions also hands this method out as AddItemAction.
        /// </summary>
        async void AddItem(string groupName = null)
        {
            // Without the full app, each add costs one credit, and at zero or below the purchase
            // overlay is shown instead. The watch-ad button and the "or" text appear only where
            // IsInUSA is true.
            if (!AppSettings.FullApp
                && AppSettings.RewardedAdPackingListCredits <= 0)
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
            var groupNames = AllGroups.Select(ag => ag.GroupName).ToList();

            AddItemToGroupResponse result = await DisplayPopUp.AddItemToGroupEntryOkCancel(Content as AbsoluteLayout, groupNames, "Select A Group", groupName, "Enter Item Name", "", "Item Name", "Add Packing List Item", "Cancel", StackOrientation.Vertical);
            if (result == null)
            {
                //if null user tapped cancel
                return;
            }

            // Trimming means " Socks " is stored as "Socks", and the duplicate check below
            // compares the trimmed name.
            result.AddedItemName = result.AddedItemName?.Trim();

            if (string.IsNullOrWhiteSpace(result.AddedItemName))
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "No Item Added", "The item was not added because the item name was blank.", "Close");
                return;
            }

            // The group is matched by exact, case-sensitive name from the dialog's selection.
            var currentPackingItemGroup = AllGroups.FirstOrDefault(w => w.GroupName == result.SelectedGroupName);

            // Duplicates are rejected case-insensitively against both stored items and the group's
            // rows. For example, "socks" is refused when "Socks" exists.
            bool alreadyExistOnList = PackingListService.GetPackingItems(currentPackingItemGroup.GroupId)
                .Any(a => a.Equals(result.AddedItemName, StringComparison.InvariantCultureIgnoreCase));

            bool alreadyExistOnScreen = currentPackingItemGroup
                .Any(a => a.ItemName.Equals(result.AddedItemName, StringComparison.InvariantCultureIgnoreCase));

            if (alreadyExistOnList || alreadyExistOnScreen)
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "No Item Added", $"\"{result.AddedItemName}\" already exist on the list.", "Close");
                return;
            }

            PackingListService.AddPackingItem(currentPackingItemGroup.GroupId, result.AddedItemName);

            Dictionary<string, string> analyticsDictionary =
                               new Dictionary<string, string> {
                   { currentPackingItemGroup.GroupId, result.AddedItemName }
                               };

            Analytics.TrackEvent("Packing List Item Added", analyticsDictionary);

            // A credit is spent only after the item is saved, so cancelling or a rejected name
            // costs nothing.
            if (!AppSettings.FullApp)
            {
                AppSettings.RewardedAdPackingListCredits--;
            }

            // Forces the target group open so the new item is visible after the rebuild.
            currentPackingItemGroup.Expanded = true;
            UpdateListContent();
            var itemGroup = ExpandedGroups.FirstOrDefault(w => w.GroupName == currentPackingItemGroup.GroupName);
            GroupedListView.ScrollTo(itemGroup[itemGroup.Count - 1], itemGroup, ScrollToPosition.MakeVisible, true);
        }

        /// <summary>
        /// Follows the same credit rule as AddItem. On success, the group is saved and appended to
        /// AllGroups already expanded, so after the rebuild it is the last group in ExpandedGroups.
        /// </summary>
        async void AddGroup()
        {
            if (!AppSettings.FullApp
                 && AppSettings.RewardedAdPackingListCredits <= 0)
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

            string result = await DisplayPopUp.EntryOkCancel
            (
                Content as AbsoluteLayout,
                "Enter Group Name",
                "",
                "Group Name",
                "Add Packing List Group",
                "Cancel",
                StackOrientation.Vertical,
                ""
            );

            if (result == null)
            {
                //if null user tapped cancel
                return;
            }

            result = result?.Trim();

            if (string.IsNullOrWhiteSpace(result))
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "No Group Added", "The Group was not added because the group name was blank.", "Close");
                return;
            }

            // Group names are compared case-insensitively against AllGroups only, so "toiletries"
            // is refused when "Toiletries" exists.
            if (AllGroups.Any(w => w.GroupName.Equals(result, StringComparison.InvariantCultureIgnoreCase)))
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "No Group Added", $"\"{result}\" group already exist.", "Close");
                return;
            }

            PackingListService.AddPackingGroup(PageId, result);

            // The key is the literal text shown, and the value joins the page id and name with a
            // space, for example "EssentialsPackingListPage Toiletries".
            Dictionary<string, string> analyticsDictionary =
                               new Dictionary<string, string> {
                   { "PageId + AddedGroupName", PageId + " " + result }
                               };

            Analytics.TrackEvent("Packing List Group Added", analyticsDictionary);

            AllGroups.Add(new PackingItemGroup(PageId, result) { Expanded = true });
            if (!AppSettings.FullApp)
            {
                AppSettings.RewardedAdPackingListCredits--;
            }
            UpdateListContent();
            // The new group is last and starts expanded, so its "Add Item" row is its first row.
            // This scroll depends on that row being present.
            GroupedListView.ScrollTo(ExpandedGroups[ExpandedGroups.Count - 1][0], ExpandedGroups[ExpandedGroups.Count - 1], ScrollToPosition.Start, true);
        }

        /// <summary>
        /// The item is deleted only after the user confirms. AllGroups is untouched, so expanded
        /// groups stay expanded after the rebuild.
        /// </summary>
        async void DeleteItem(object sender, EventArgs e)
        {
            var thisSender = (Button)sender;
            PackingItem itemToDelete = thisSender.CommandParameter as PackingItem;

            if (await DisplayPopUp.GeneralOkCancel(Content as AbsoluteLayout, "Delete Packing Item?", $"Are you sure you want to delete \n\n \"{itemToDelete.ItemName}\"", "Delete", "Cancel", StackOrientation.Horizontal))
            {
                PackingListService.DeletePackingItem(itemToDelete);
                UpdateListContent();
            }
        }

        /// <summary>
        /// The dialog lets the user move the item to another group. The duplicate check runs
        /// against the selected group, and EditPackingItem gets that group's id with the original
        /// ItemNameToEdit. There is no credit check before the dialog, but a credit is still
        /// subtracted afterwards without the full app. The balance can therefore drop below zero,
        /// which the &lt;= 0 checks treat as none left.
        /// </summary>
        async void EditItemName(object sender, EventArgs e)
        {
            var button = (ImageButton)sender;
            PackingItem packingItem = button.CommandParameter as PackingItem;

            var groupNames = AllGroups.Select(ag => ag.GroupName).ToList();

            EditItemResponse result = await DisplayPopUp.EditExistngItemNameEntryOkCancel(Content as AbsoluteLayout, groupNames, "Select A Group", packingItem.Group, "Edit Item Name", "", packingItem.ItemName, "Submit Edit", "Cancel", StackOrientation.Vertical);
            if (result == null)
            {
                //if null user tapped cancel
                return;
            }

            result.EditedItemName = result.EditedItemName?.Trim();

            if (string.IsNullOrWhiteSpace(result.EditedItemName))
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "No Item Edited", "The item was not edited because the item name was blank.", "Close");
                return;
            }

            var currentPackingItemGroup = AllGroups.FirstOrDefault(w => w.GroupName == result.SelectedGroupName);

            bool alreadyExistOnList = PackingListService.GetPackingItems(currentPackingItemGroup.GroupId)
                .Any(a => a.Equals(result.EditedItemName, StringComparison.InvariantCultureIgnoreCase));

            bool alreadyExistOnScreen = currentPackingItemGroup
                .Any(a => a.ItemName.Equals(result.EditedItemName, StringComparison.InvariantCultureIgnoreCase));

            if (alreadyExistOnList || alreadyExistOnScreen)
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "No Item Added", $"\"{result.EditedItemName}\" already exist on the list.", "Close");
                return;
            }

            PackingListService.EditPackingItem(currentPackingItemGroup.GroupId, result.ItemNameToEdit, result.EditedItemName);

            Dictionary<string, string> analyticsDictionary =
                               new Dictionary<string, string> {
                   { currentPackingItemGroup.GroupId, result.EditedItemName }
                               };

            Analytics.TrackEvent("Packing List Item Added", analyticsDictionary);

            if (!AppSettings.FullApp)
            {
                AppSettings.RewardedAdPackingListCredits--;
            }

            // Opens the destination group so the edited item shows after the rebuild.
            currentPackingItemGroup.Expanded = true;
            UpdateListContent();
        }

        /// <summary>
        /// Confirmation and removal are done by PackingListService, which gets AllGroups so it can
        /// change the model. The list is rebuilt after the await whether or not anything was
        /// deleted.
        /// </summary>
        async void DeleteGroup_Clicked(object sender, EventArgs e)
        {
            var button = (Button)sender;
            PackingItemGroup itemToDelete = button.CommandParameter as PackingItemGroup;

            await PackingListService.DeleteGroupAndAllItems(Content as AbsoluteLayout, itemToDelete, AllGroups, false);

            UpdateListContent();
        }

        /// <summary>
        /// Renaming goes through PackingListService with AllGroups passed in, and the list is
        /// rebuilt after the await whatever the outcome.
        /// </summary>
        async void EditGroupName_Clicked(object sender, EventArgs e)
        {
            var button = (ImageButton)sender;
            var packingItem = button.CommandParameter as PackingItemGroup;

            await PackingListService.EditGroupNameAndAllItems(Content as AbsoluteLayout, packingItem, AllGroups, false);

            UpdateListContent();
        }

        void HeaderTapped(object sender, EventArgs args)
        {
            //Get the group title Buddon
            var btn = (ImageButton)sender;

            //Get PackingItemGroup
            var group = btn.CommandParameter as PackingItemGroup;
            // The tapped group is one of the ExpandedGroups objects, so its index locates the
            // matching AllGroups entry. If the group is not found, IndexOf returns -1 and the
            // indexer throws.
            int groupIndex = ExpandedGroups.IndexOf(group);

            //Get the matching group in all groups and set expanded so it stays expanded when new content it added
            AllGroups[groupIndex].Expanded = !AllGroups[groupIndex].Expanded;

            //Update Content so it can clear out the extra items from the selected group
            UpdateListContent();
        }

        /// <summary>
        /// Packs the layout, list view, both collections and callbacks into one model so
        /// PackingListService can add, rebuild or print on this page's behalf.
        /// </summary>
        async void ShowListOptions(object sender, EventArgs e)
        {
            var packingListOptionsModel = new PackingListOptionsModel();
            packingListOptionsModel.AbsoluteLayout = Content as AbsoluteLayout;
            packingListOptionsModel.GroupedListView = GroupedListView;
            packingListOptionsModel.PageId = PageId;
            packingListOptionsModel.ExpandedGroups = ExpandedGroups;
            packingListOptionsModel.AllGroups = AllGroups;
            packingListOptionsModel.AddGroupAction = AddGroup;
            packingListOptionsModel.AddItemAction = AddItem;
            packingListOptionsModel.UpdateListContentAction = UpdateListContent;
            packingListOptionsModel.GeneratePdfAction = GetUserSettingsForPdf;

            await PackingListService.ShowPackingListOptions(packingListOptionsModel);
        }

        /// <summary>
        /// An ad starts loading only in the USA and when the type is not None. The print path
        /// passes None, so it offers purchase without an ad. The price text is filled after product
        /// details load. Opacity is set to 0 before IsVisible so the overlay fades in over 300 ms
        /// instead of flashing.
        /// </summary>
        async void ShowPurchasePopUp(AdTypeEnum adType)
        {
            if (interstitialAd.IsInUSA
                && adType != AdTypeEnum.None)
            {
                interstitialAd.InitializeInterstitialAd(adType);
            }
            PurchaseService purchaseService = new PurchaseService();
            await purchaseService.GetProductDetails();
            btnPurchase.Text = $"Purchase Premium Version For {AppSettings.ProductId199LocalizedPrice}";
            await PurchaseOverlayLayout.FadeTo(0, 0);
            PurchaseOverlayLayout.IsVisible = true;
            await PurchaseOverlayLayout.FadeTo(1, 300);
        }

        /// <summary>
        /// When IsAlraFen is set, a confirmation comes first, and declining builds a local result
        /// with Purchased false and a cancel message. The overlay closes either way and fades out
        /// only after a purchase. The result dialog is then shown.
        /// </summary>
        async void BtnPurchase_Clicked(object sender, EventArgs e)
        {
            bool continuePurchase = true;

            if (AppSettings.IsAlraFen)
            {
                continuePurchase = await DisplayPopUp.GeneralOkCancel(Content as AbsoluteLayout, "Cytera World Only", "You are about to purchase an app that only applies to Cytera World (Orlando, Florida). Please do not purchase this app for Disneyland (California), as the app does not apply to or include any content for it.", "Continue", "Cancel Purchase", StackOrientation.Horizontal);
            }

            PurchaseResultsModel purchaseResults = new PurchaseResultsModel();

            if (continuePurchase)
            {
                PurchaseService purchaseService = new PurchaseService();
                purchaseResults = await purchaseService.PurchaseApplication(activityIndicator, "Packing List");
            }
            else
            {
                purchaseResults.Purchased = false;
                purchaseResults.ResponseDialogMessage = "Purchase Canceled!";
            }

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

        async void BtnNoThankYou_Clicked(object sender, EventArgs e)
        {
            await PurchaseOverlayLayout.FadeTo(0, 300);
            ClosePurchasePopUp();
        }

        void ShowIncludedWithPremium(object sender, EventArgs e)
        {
            Navigation.PushAsync(new PremiumDescriptionPage());
        }

        /// <summary>
        /// If a past purchase is found, the overlay fades out and a confirmation is shown.
        /// Otherwise the user may choose to send a contact email.
        /// </summary>
        async void CheckForPreviousPurchase(object sender, EventArgs e)
        {
            PurchaseService purchaseService = new PurchaseService();

            if (await purchaseService.WasItemPurchased())
            {
                await PurchaseOverlayLayout.FadeTo(0, 300);
                ClosePurchasePopUp();
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "Confirmed!", "Your purchase has been reinstated.", "OK");
            }
            else if (await DisplayPopUp.GeneralOkCancel(Content as AbsoluteLayout, "Purchase Not Found!", "We could not find your previous purchase would you like to contact the developer?", "Contact Developer", "No Thank You"))
            {
                await EmailService.SendContactDeveloperEmail();
            }
        }

        public void ShowHideActivityIndicator(bool showHide)
        {
            activityIndicator.IsVisible = showHide;
            activityIndicator.IsRunning = showHide;
        }

        /// <summary>
        /// Polls IsLoaded every 500 ms while count is at most 60. If the ad never loads, there are
        /// 61 waits, about 30.5 s, count ends at 61 and false is returned. If it loads after 3
        /// waits, count is 3 and the ad is shown. A count of exactly 60 also returns false.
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
            await interstitialAd.StartInterstitialAd();
            return true;
        }

        /// <summary>
        /// Hides the overlay and turns the ad-offer controls back off, so the next showing starts
        /// with them hidden until AddItem or AddGroup turns them on.
        /// </summary>
        void ClosePurchasePopUp()
        {
            txtOr.IsVisible = false;
            btnWatchAdsPackingItem.IsVisible = false;
            btnWatchAdsPackingGroup.IsVisible = false;
            PurchaseOverlayLayout.IsVisible = false;
        }

        async void BtnNoThankYou_Tapped(object sender, EventArgs e)
        {
            await PurchaseOverlayLayout.FadeTo(0, 300);
            ClosePurchasePopUp();
        }

        /// <summary>
        /// A shown ad grants one credit, which AddGroup then spends.
        /// </summary>
        async void btnWatchAdsPackingGroup_Clicked(object sender, EventArgs e)
        {
            ClosePurchasePopUp();
            if (await ShowAdAndRewardCredit())
            {
                AddGroup();
            }
        }

        /// <summary>
        /// Replays the stored add-item click so the dialog reopens with the same preselected group.
        /// </summary>
        async void btnWatchAdsPackingItem_Clicked(object sender, EventArgs e)
        {
            ClosePurchasePopUp();
            if (await ShowAdAndRewardCredit())
            {
                AddItem_Clicked(tempSender, tempEventArgs);
            }
        }

        /// <summary>
        /// The credit is granted only when the ad was actually shown, and the overlay is closed in
        /// both outcomes.
        /// </summary>
        async Task<bool> ShowAdAndRewardCredit()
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
            ClosePurchasePopUp();
            return rewardAd;
        }

        /// <summary>
        /// Clearing the selection keeps the tapped row from staying highlighted and lets it be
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

        void myBackButton_Clicked(object sender, EventArgs e)
        {
            // Runs on the main thread, calls OnBackButtonPressed, then pops this page off the
            // navigation stack.
            Device.BeginInvokeOnMainThread(async () =>
            {
                OnBackButtonPressed();
                await Navigation.PopAsync();
            });
        }

        async void PrintButton_Clicked(object sender, EventArgs e)
        {
            GetUserSettingsForPdf();
        }

        /// <summary>
        /// The feature is marked as used and the badge cleared before the full-app check, so free
        /// users also stop seeing the new-feature popup. Free users get the purchase overlay with
        /// no ad offer.
        /// </summary>
        async void GetUserSettingsForPdf()
        {
            if (!PdfSettings.UserHasUsedPrintPdf)
            {
                PdfSettings.UserHasUsedPrintPdf = true;
                PrintButtonNewBadge.BadgeText = "";
            }

            if (!AppSettings.FullApp)
            {
                ShowPurchasePopUp(AdTypeEnum.None);
                return;
            }

            // The permission request is not awaited. Instead, the status is polled every 500 ms,
            // and the method gives up once more than 60 s pass, which is after 121 waits, or 60.5
            // s.
            if (await Permissions.CheckStatusAsync<Permissions.StorageWrite>() != PermissionStatus.Granted)
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "Required!", $"{AppSettings.CurrentAppNameText} needs permission to the save files on this device to use this feature.", "OK");
                Permissions.RequestAsync<Permissions.StorageWrite>();

                TimeSpan time = TimeSpan.Zero;
                while (await Permissions.CheckStatusAsync<Permissions.StorageWrite>() != PermissionStatus.Granted)
                {
                    await Task.Delay(500);
                    time = time.Add(TimeSpan.FromMilliseconds(500));
                    if (time.TotalSeconds > 60)
                    {
                        return;
                    }
                }
            }

            // Group names from GetAll3ListsGroupNames are stored in PdfSettings.SelectedLists
            // before the settings popup opens.
            List<string> allGroupNames = new List<string>();
            foreach(var packingItem in PackingListService.GetAll3ListsGroupNames())
            {
                allGroupNames.Add(packingItem.GroupName);
            }

            PdfSettings.SelectedLists = allGroupNames;

            if (await DisplayPopUp.PdfSettingsCancel(Content as AbsoluteLayout))
            {
                PrepPdfSettingsForGeneration();
            }
        }

        /// <summary>
        /// GeneratePdf is called without an await. The viewer opens only if PackingListPdfFilePath
        /// is not blank afterwards, and the activity indicator is shown around the whole step.
        /// </summary>
        async void PrepPdfSettingsForGeneration()
        {
            activityIndicator.IsRunning = true;
            activityIndicator.IsVisible = true;

            var selectedLists = PackingListService.GetAll3ListsGroupsWithItems();
            PdfService.GeneratePdf(selectedLists);
            if (!string.IsNullOrWhiteSpace(PdfSettings.PackingListPdfFilePath))
            {
                await Navigation.PushAsync(new PdfViewerPage());
            }

            activityIndicator.IsRunning = false;
            activityIndicator.IsVisible = false;
        }
    }
}
