/*
 * Shows the app's photos as a two-column grid and lets the user either pick one background image
 * or, with the slideshow switch on, check several images for a slideshow. CreateImageCells turns
 * the master photo list into cell models, CreateGridItems pairs them into rows, and the list view
 * binds to those rows. Tap, switch, picker and purchase handlers read and write the shared
 * AppSettings store and update the same cell objects, so borders and checkmarks change without
 * rebuilding the grid. Locked images and a locked slideshow open a fading purchase overlay. On
 * Android, slideshow changes reschedule an alarm through IAlarmService.
 */
using AlraFen.Enums;
using AlraFen.Interfaces;
using AlraFen.Models;
using AlraFen.Services;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace AlraFen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhotoGridPage : CustomControls.BackOverrideContentPage
    {
        IRewardedAd rewardedAd;
        /// <summary>
        /// True only while the constructor runs, so the switch and picker handlers ignore events
        /// raised while controls get their initial values, such as the picker's SelectedItem being
        /// set in SetupSlideshowIntervalPicker.
        /// </summary>
        bool _pageLoad = false;

        /// <summary>
        /// Gainsboro is the normal border, DodgerBlue marks the single background image, and Orange
        /// marks newly unlocked images.
        /// </summary>
        private Color borderColor = Color.Gainsboro;
        private Color selectedBorderColor = Color.DodgerBlue;
        private Color newUnlockedBorderColor = Color.Orange;

        /// <summary>
        /// Rows of the grid, each holding up to two cells; rebuilt by CreateGridItems and bound as
        /// the list view's ItemsSource.
        /// </summary>
        public ObservableCollection<PhotoListGridModel> photoListGridClasses = new ObservableCollection<PhotoListGridModel>();
        /// <summary>
        /// Flat list of every cell in display order; the row models hold these same objects, so
        /// changing a cell here updates the grid.
        /// </summary>
        private List<ImageCellModel> imageCells = new List<ImageCellModel>();
        /// <summary>
        /// Notification name passed in when the page is opened from a notification; OnAppearing
        /// acts on it once, then clears it.
        /// </summary>
        private string RenderNotificationName;

        public PhotoGridPage(string renderNotificationName = "")
        {
            _pageLoad = true;
            RenderNotificationName = renderNotificationName;

            InitializeComponent();
            PhotoListview.ItemTemplate = LoadDataTemplate();
            BindingContext = new AppSettingsModel();
            PurchaseOverlayContentView.BindingContext = new AppSettingsModel();
            SetupSlideshowIntervalPicker();

            CreateGridAndSetSelected();

            if (EnableBackButtonOverride)
            {
                // The back action first dismisses any open popup, then refuses to leave with a
                // slideshow of fewer than 2 images unless the user agrees to turn it off.
                CustomBackButtonAction = new Action(async () =>
                {
                    if (DisplayPopUp.PopUpIsOpen)
                    {
                        View popUpView = (Content as AbsoluteLayout).Children.Where(w => w.ClassId == typeof(DisplayPopUp).Name).FirstOrDefault();
                        if (popUpView != null)
                            (Content as AbsoluteLayout).Children.Remove(popUpView);
                        DisplayPopUp.SetDefaultResultsFrorAllTCS();
                    }

                    if (AppSettings.SlideshowEnabled == true)
                    {
                        if (AppSettings.SlideshowEnabled == true && AppSettings.SelectedImages.Count < 2)
                        {
                            if (await DisplayPopUp.GeneralOkCancel((AbsoluteLayout)Content, "Turning Off Slideshow", "At least 2 images need to be selected to enable the slideshow feature!", "Turn Off Slideshow", "Pick More Images"))
                            {
                                // Turning the switch off runs SwitchSlideshow_Toggled, because
                                // _pageLoad is already false by then, which clears the selections
                                // before the page is popped.
                                switchSlideshow.IsToggled = false;
                            }
                            else
                            {
                                // Cancel keeps the user on the page so they can check more images.
                                return;
                            }
                        }
                    }
                    await Navigation.PopAsync();
                });
            }

            this.rewardedAd = DependencyService.Get<IRewardedAd>();

            _pageLoad = false;
        }

        //Make this separate so it can be called from other partial classes
        public void CreateGridAndSetSelected()
        {
            // Cells must exist before CreateGridItems pairs them into rows, and SetColumnWidth
            // needs the new rows in place.
            CreateImageCells();
            CreateGridItems();
            // Clearing ItemsSource before assigning the rebuilt collection makes the list view
            // drop its old rows and bind the new ones.
            PhotoListview.ItemsSource = null;
            PhotoListview.ItemsSource = photoListGridClasses;
            SetColumnWidth();

            this.SizeChanged += Page_SizeChanged;
            if (switchSlideshow.IsToggled)
            {
                btnSelectAllImageText.TextColor = Color.Black;
            }
            else
            {
                // Without the slideshow, the blue border shows which single image is the current
                // background.
                SetSelectedImageBoarder(AppSettings.SelectedImage);
                btnSelectAllImageText.TextColor = Color.LightGray;
            }
        }

        protected override void OnAppearing()
        {
            if (!string.IsNullOrWhiteSpace(RenderNotificationName))
            {
                if (Navigation.NavigationStack.FirstOrDefault() != null)
                {
                    // Puts a main page below this one so that Back from a notification-opened page
                    // goes to the main page instead of closing the app.
                    Navigation.InsertPageBefore(new MainPageNew(), Navigation.NavigationStack.First());
                }
                else
                {
                    Dictionary<string, string> properties = new Dictionary<string, string>()
                    {
                        { "_cameFromNotification", RenderNotificationName }
                    };
                    // An empty navigation stack means there is no page to insert before, so the
                    // case is only logged with the notification name.
                    Analytics.TrackEvent("PhotoGridPage NULL 145", properties);
                }

                if (RenderNotificationName == "Update01132021")
                {
                    DisplayPopUp.GeneralOk((AbsoluteLayout)Content, "New Photos!", "Over 100 new photos have been added for your enjoyment!", "Close");
                    Analytics.TrackEvent("ReceivedNewPhotosPopUp");
                }

                if (RenderNotificationName == "Update04062021")
                {
                    DisplayPopUp.GeneralOk((AbsoluteLayout)Content, "New Photos!", "New photos have been added for your enjoyment!", "Close");
                    Analytics.TrackEvent("ReceivedNewPhotosPopUp");
                }

                // Clearing the name keeps the insert and the popups from repeating the next time
                // the page appears.
                RenderNotificationName = "";
            }
        }

        protected override bool OnBackButtonPressed()
        {
            if (DisplayPopUp.PopUpIsOpen)
            {
                // Removes the popup view from the page layout and resets the popup's pending
                // results before normal back handling.
                View popUpView = (Content as AbsoluteLayout).Children.Where(w => w.ClassId == typeof(DisplayPopUp).Name).FirstOrDefault();
                if (popUpView != null)
                    (Content as AbsoluteLayout).Children.Remove(popUpView);
                DisplayPopUp.SetDefaultResultsFrorAllTCS();
            }

            return base.OnBackButtonPressed();
        }

        protected override void OnDisappearing()
        {
            if (DisplayPopUp.PopUpIsOpen)
            {
                View popUpView = (Content as AbsoluteLayout).Children.Where(w => w.ClassId == typeof(DisplayPopUp).Name).FirstOrDefault();
                if (popUpView != null)
                    (Content as AbsoluteLayout).Children.Remove(popUpView);
                DisplayPopUp.SetDefaultResultsFrorAllTCS();
            }

            // Leaving the page with the switch on while the slideshow is neither bought nor
            // unlocked turns it back off.
            if (!AppSettings.FullApp && !AppSettings.SlideshowUnlocked && switchSlideshow.IsToggled == true)
            {
                switchSlideshow.IsToggled = false;
            }

            if (AppSettings.SlideshowEnabled == true)
            {
                if (AppSettings.SelectedImages.Count < 2)
                {
                    switchSlideshow.IsToggled = false;
                    AppSettings.SlideshowEnabled = false;
                    DisplayPopUp.GeneralOk((AbsoluteLayout)Content, "Turning Off Slideshow", "At least 2 images need to be selected to enable the slideshow feature!", "Close");
                }
                else
                {
                    // The current background must be one of the slideshow images; if it isn't, the
                    // first checked image becomes the background.
                    if (!AppSettings.SelectedImages.Contains(AppSettings.SelectedImage))
                    {
                        AppSettings.SelectedImage = AppSettings.SelectedImages.FirstOrDefault();
                    }

                    // Flags the interval as changed so the slideshow schedule is applied again.
                    AppSettings.SelectedSlideshowIntervalChanged = true;

                    if (Device.RuntimePlatform == "Android")
                    {
                        DependencyService.Get<IAlarmService>().SetSlideshowAlarm();
                    }
                }
            }

            base.OnDisappearing();
        }

        public void Page_SizeChanged(object sender, EventArgs e)
        {
            // Resets the picker title on each resize.
            slideshowIntervalPicker.Title = "Slideshow Speed";

            pageWidth = Width;
            SetColumnWidth();
        }

        private double pageWidth;

        public void SetColumnWidth()
        {
            // Width is not known until the first SizeChanged, so nothing is set before then; the
            // handler calls this again once pageWidth is set.
            if (pageWidth <= 0)
                return;
            foreach (PhotoListGridModel photoListGridClass in photoListGridClasses)
            {
                // Each row has two columns, so each gets half the page, e.g. a width of 400 gives
                // columns of 200.
                photoListGridClass.ColumWidth = pageWidth / 2;
            }
        }

        public void CreateImageCells()
        {
            // Called on every grid rebuild, so the cells start from a new list each time.
            imageCells = new List<ImageCellModel>();
            ImageSource checkMark = Xamarin.Forms.ImageSource.FromResource($"AlraFen.Images.CheckMarkBlack.png");
            ImageSource emptyBox = Xamarin.Forms.ImageSource.FromResource($"AlraFen.Images.EmptyCheckbox.png");

            List<string> masterPhotoList = AppSettings.MasterPhotoList;
            // When every photo is already checked, the select-all button starts in its deselect
            // state.
            if (masterPhotoList.Count == AppSettings.SelectedImages.Count)
                btnSelectAllImageText.Text = "Deselect All";

            //Add in button for user to add their own photos from phone
            if (AppSettings.EnableUserDevicePhotos)
                masterPhotoList.Insert(0, "AddDevicePhoto");

            //Add empty image in to balance control if there is odd number of images
            if (masterPhotoList.Count % 2 != 0)
                masterPhotoList.Add("BlankImageNoSelect");

            List<string> newImageList = AppSettings.UnlockedImages;
            List<string> selectedImages = AppSettings.SelectedImages;

            foreach (string photoName in masterPhotoList)
            {
                bool userDevicePhoto = photoName.Contains("UDCUserPhotos");
                ImageSource imageSource;
                if (userDevicePhoto)    //Photos that the user picks from their local phone
                {
                    // Device photos are shown from a thumbnail path, made by swapping the folder
                    // name in the full path.
                    imageSource = Xamarin.Forms.ImageSource.FromFile(photoName.Replace("UDCUserPhotos", "UDCUserPhotoThumbs"));
                }
                else if (photoName == "AddDevicePhoto")     //Button to have user select photos from their local phone
                {
                    imageSource = Xamarin.Forms.ImageSource.FromResource($"AlraFen.Images.AddCircle.png");
                }
                else     //Files embedded in app
                {
                    // Built-in photos are embedded resources named after the photo, with a .jpg
                    // extension.
                    imageSource = Xamarin.Forms.ImageSource.FromResource($"AlraFen.Images.{photoName}.jpg");
                }
                imageCells.Add(new ImageCellModel
                {
                    SlideshowEnabled = switchSlideshow.IsToggled,
                    ImageName = photoName,
                    ImageSource = imageSource,
                    CheckMarkSource = checkMark,
                    EmptyCheckboxSource = emptyBox,
                    BorderColor = borderColor,
                    IsUserDevicePhoto = userDevicePhoto,
                    Opacity = GetOpacityForImage(photoName, newImageList)
                });
            }

            // Checked state comes from the stored selection; names with no matching cell are
            // skipped.
            foreach (string imageName in selectedImages)
            {
                ImageCellModel cell = imageCells.Where(i => i.ImageName == imageName).FirstOrDefault();
                if (cell != null)
                    cell.IsSelected = true;
            }
        }

        /// <summary>
        /// Returns 0.3 to dim images locked in the free version and 1 for everything else; with the
        /// full app every image returns 1.
        /// </summary>
        public double GetOpacityForImage(string imageName, List<string> unlockedPhotos)
        {
            if (AppSettings.FullApp == false)
            {
                if (unlockedPhotos.Contains(imageName)                          //if the imageName is in the unlocked images, it is unlocked
                    || imageName == "AddDevicePhoto"                            //always display the AddDevicePhoto and Blank Image cells
                    || imageName == "BlankImageNoSelect"
                    || imageName.Contains("UDCUserPhotos"))                     //always display the images the user added from their phone
                {
                    //Leave at full
                }
                else
                {
                    return 0.3;
                }
            }

            return 1;
        }

        /// <summary>
        /// Pairs cells into rows in order: the first cell of each pair starts a new row, and the
        /// second completes it and adds the row.
        /// </summary>
        public void CreateGridItems()
        {
            //enumerable.Chunk() is not supported in this version of .NET at time of coding.  https://stackoverflow.com/questions/419019/split-list-into-sublists-with-linq
            PhotoListGridModel photoListGridClass = new PhotoListGridModel();
            photoListGridClasses = new ObservableCollection<PhotoListGridModel>();
            bool onColumnOne = true;
            foreach (ImageCellModel item in imageCells)
            {
                if (onColumnOne)
                {
                    photoListGridClass = new PhotoListGridModel
                    {
                        ColumnOneImageCell = item,
                    };

                    // A row holding only one cell is added here only when that cell is the last
                    // one, e.g. 3 cells give one full row plus a final row with an empty second
                    // column.
                    if (imageCells.IndexOf(item) == imageCells.Count - 1)
                        photoListGridClasses.Add(photoListGridClass);

                }
                else
                {
                    photoListGridClass.ColumnTwoImageCell = item;
                    photoListGridClasses.Add(photoListGridClass);
                }

                onColumnOne = !onColumnOne;
            }
        }

        /// <summary>
        /// Android gets two extra short intervals, giving seven options instead of five.
        /// </summary>
        public void SetupSlideshowIntervalPicker()
        {
            List<string> intervalOptions = new List<string>();

            if (Device.RuntimePlatform == "Android")
            {
                intervalOptions.Add("1 Min");
                intervalOptions.Add("5 Min");
            }

            intervalOptions.Add("15 Min");
            intervalOptions.Add("30 Min");
            intervalOptions.Add("1 Hr");
            intervalOptions.Add("12 Hrs");
            intervalOptions.Add("1 Day");
            slideshowIntervalPicker.Title = "30 Min";
            slideshowIntervalPicker.ItemsSource = intervalOptions;
            // Restores the stored interval as the selection; this runs while _pageLoad is true, so
            // the index-changed handler does not save it back or reset the alarm.
            slideshowIntervalPicker.SelectedItem = AppSettings.SelectedSlideshowInterval;
        }

        void Photo_Tapped(object sender, EventArgs args)
        {
            TappedEventArgs e = (TappedEventArgs)args;
            // The tap gesture's parameter carries the image name of the tapped cell.
            string tappedImage = e.Parameter.ToString();

            if (AppSettings.FullApp == false                            //Full App unlocked overrides all below
                && AppSettings.UnlockedImages.Contains(tappedImage) == false      //If this image is newly unlocked, allow selection
                && tappedImage != "AddDevicePhoto"                      //Always allow opening page to add device photo
                && tappedImage.Contains("UDCUserPhotos") == false)      //Always allow user to add/remove their device photos
            {
                // The watch-ads choice is offered only when rewardedAd reports IsInUSA; otherwise
                // the text mentions only the paid version.
                if (rewardedAd.IsInUSA)
                {
                    spanPurchaseText.Text = "Additional photos are available with the paid premium version of the app or can be unlocked by watching ads. To see what is included with the premium version tap ";
                    btnWatchAdsPhotos.IsVisible = true;
                    txtOr.IsVisible = true;                    
                }
                else
                {
                    spanPurchaseText.Text = "Additional photos are available with the paid premium version of the app. To see what is included with the premium version tap ";
                }

                ShowPurchasePopUp(AdTypeEnum.Photos);
                return;
            }

            if (tappedImage == "AddDevicePhoto")        //Clicked add photo button
                addDevicePhoto_Tapped();

            // The blank padding cell and the add button never become selected images.
            if (tappedImage != "BlankImageNoSelect" && tappedImage != "AddDevicePhoto")
            {
                if (switchSlideshow.IsToggled)          //Building up a list of images to use in the slideshow
                {
                   // Flips the cell's checked state, then adds the name to or removes it from the
                   // stored selection to match.
                   imageCells.Where(i => i.ImageName == tappedImage).FirstOrDefault().IsSelected =
                    !imageCells.Where(i => i.ImageName == tappedImage).FirstOrDefault().IsSelected;
                    UpdateSelectedImages(new List<string>() { tappedImage }, imageCells.Where(i => i.ImageName == tappedImage).FirstOrDefault().IsSelected);
                }
                else                                    //Not using in slideshow feature, just changing background photo
                {
                    SetSelectedImageBoarder(tappedImage);
                    AppSettings.SelectedImage = tappedImage;
                }
            }
        }

        /// <summary>
        /// Reads the stored list, edits it, and assigns it back so the AppSettings setter receives
        /// the change. Adding does not check for names already present; removing drops one
        /// occurrence per name.
        /// </summary>
        public void UpdateSelectedImages(List<string> imageNames, bool addImage)
        {
            if (addImage)
            {
                List<string> existingSelectedImages = AppSettings.SelectedImages;
                existingSelectedImages.AddRange(imageNames);
                AppSettings.SelectedImages = existingSelectedImages;
            }
            else
            {
                List<string> existingSelectedImages = AppSettings.SelectedImages;
                foreach (string imageName in imageNames)
                {
                    existingSelectedImages.Remove(imageName);
                }
                AppSettings.SelectedImages = existingSelectedImages;
            }
        }

        /// <summary>
        /// Resets every border to grey, then marks only the given image blue.
        /// </summary>
        public void SetSelectedImageBoarder(string selectedImage)
        {
            foreach (ImageCellModel imageCell in imageCells)
            {
                imageCell.BorderColor = borderColor;
            }
            imageCells.Where(i => i.ImageName == selectedImage).FirstOrDefault().BorderColor = selectedBorderColor;
        }

        /// <summary>
        /// Marks each named image's border orange.
        /// </summary>
        public void SetNewUnlockedImagesBoarder(List<string> newUnlockedImages)
        {
            foreach (string imageName in newUnlockedImages)
            {
                imageCells.Where(i => i.ImageName == imageName).FirstOrDefault().BorderColor = newUnlockedBorderColor;
            }
        }

        public void ToggleImageCheckmarks(bool checkAll)
        {
            // The stored selection is emptied first, so afterwards it holds only what this call
            // checks.
            AppSettings.SelectedImages = new List<string>();
            List<string> imagesChecked = new List<string>();
            foreach (ImageCellModel imageCell in imageCells)
            {
                // Deselecting applies to every cell; selecting all applies only to unlocked images
                // unless the full app is owned, e.g. in the free version with 3 unlocked images, 3
                // get checked.
                if (checkAll == false || AppSettings.FullApp || AppSettings.UnlockedImages.Contains(imageCell.ImageName))          //Upon checkAll, make exception for free images since full app is not unlocked
                {
                    if (imageCell.ImageName != "BlankImageNoSelect"
                        && imageCell.ImageName != "AddDevicePhoto")
                    {
                        imageCell.SlideshowEnabled = switchSlideshow.IsToggled;
                        imageCell.IsSelected = checkAll;
                        imageCell.BorderColor = borderColor;
                        imagesChecked.Add(imageCell.ImageName);
                    }
                }
            }
            // Only calls UpdateSelectedImages when at least one cell was touched.
            if (imagesChecked.Any())
            {
                UpdateSelectedImages(imagesChecked, checkAll);
            }
        }

        async void ShowPurchasePopUp(AdTypeEnum adType)
        {
            if (rewardedAd.IsInUSA)
            {
                // Loads the rewarded video for the requested ad type before the overlay appears,
                // so the watch-ads button has something to play.
                rewardedAd.InitializeRewardVideo(adType);
            }

            PurchaseService purchaseService = new PurchaseService();
            // Product details are fetched first so the localized price in the button text is
            // current.
            await purchaseService.GetProductDetails();

            btnPurchase.Text = "Purchase Premium Version For " + AppSettings.ProductId199LocalizedPrice;
            // Setting opacity to 0 instantly before showing the overlay makes the 300 ms fade-in
            // start from fully transparent.
            await PurchaseOverlayLayout.FadeTo(0, 0);

            PurchaseOverlayLayout.IsVisible = true;
            await PurchaseOverlayLayout.FadeTo(1, 300);
        }

        async void BtnPurchase_Clicked(object sender, EventArgs e)
        {
            bool continuePurchase = true;
            if (AppSettings.IsAlraFen)
            {
                // For this app flag, the user must confirm a warning before the purchase goes
                // ahead; declining produces a not-purchased result with a cancel message.
                continuePurchase = await DisplayPopUp.GeneralOkCancel((AbsoluteLayout)Content, "Cytera World Only", "You are about to purchase an app that only applies to Cytera World (Orlando, Florida). Please do not purchase this app for Disneyland (California), as the app does not apply to or include any content for it.", "Continue", "Cancel Purchase", StackOrientation.Horizontal);
            }

            PurchaseResultsModel purchaseResults = new PurchaseResultsModel();
            if (continuePurchase)
            {
                PurchaseService purchaseService = new PurchaseService();
                purchaseResults = await purchaseService.PurchaseApplication(activityIndicator, "Photo Page");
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
                // After a purchase the grid is rebuilt so image opacities reflect the now-unlocked
                // photos.
                CreateGridAndSetSelected();
            }
            else
            {
                if (switchSlideshow.IsToggled)
                {
                    // On failure with the switch on, the overlay is closed and the toggle handling
                    // runs again, clearing the selections.
                    ClosePurchasePopUp();
                    HandleSwitchSlideshowToggled();
                }
            }

            // The result dialog is shown for success, failure and cancellation alike.
            await DisplayPopUp.GeneralOk((AbsoluteLayout)Content, purchaseResults.ResponseDialogTitle, purchaseResults.ResponseDialogMessage, "OK");
        }

        async void BtnNoThankYou_Clicked(object sender, EventArgs e)
        {
            await PurchaseOverlayLayout.FadeTo(0, 300);
            ClosePurchasePopUp();

            if (AppSettings.SlideshowUnlocked == false)
            {
                // Declining while the slideshow is still locked turns the switch off, which runs
                // the toggle handler again.
                switchSlideshow.IsToggled = false;
            }
        }

        private void SwitchSlideshow_Toggled(object sender, ToggledEventArgs e)
        {
            if (_pageLoad == false)
            {
                // Toggle handling runs before the purchase check, so the selections are cleared
                // even when the slideshow turns out to be locked.
                HandleSwitchSlideshowToggled();

                if (!_pageLoad
                    && !AppSettings.FullApp
                    && switchSlideshow.IsToggled
                    && !AppSettings.SlideshowUnlocked)
                {
                    if (rewardedAd.IsInUSA)
                    {
                        spanPurchaseText.Text = $"The Photo Slideshow is available with the paid premium version of the app or can be unlocked by watching 5 ads. To see what is included with the premium version tap ";
                        btnWatchAdsSlideshow.IsVisible = true;
                    }
                    else
                    {
                        spanPurchaseText.Text = $"The Photo Slideshow is available with the paid premium version of the app. To see what is included with the premium version tap ";
                    }


                    ShowPurchasePopUp(AdTypeEnum.Slideshow);
                }
            }
        }

        public void HandleSwitchSlideshowToggled()
        {
            // Switching modes in either direction clears all checkmarks and the stored selection.
            ToggleImageCheckmarks(false);

            // Select-all and the interval picker only apply to the slideshow, so they are usable
            // only while it is on.
            btnSelectAllImage.IsEnabled = switchSlideshow.IsToggled;
            slideshowIntervalPicker.IsEnabled = switchSlideshow.IsToggled;

            if (switchSlideshow.IsToggled)
            {
                btnSelectAllImageText.Text = "Select All";
                btnSelectAllImageText.TextColor = Xamarin.Forms.Color.Black;
                AppSettings.SelectedSlideshowIntervalChanged = true;
            }
            else
            {
                // Back in single-image mode, the current background is outlined blue again.
                SetSelectedImageBoarder(AppSettings.SelectedImage);
                btnSelectAllImageText.TextColor = Xamarin.Forms.Color.LightGray;
            }

            if (Device.RuntimePlatform == "Android")
            {
                DependencyService.Get<IAlarmService>().SetSlideshowAlarm();
            }
        }

        private void SelectAllImages_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The button's text serves as its state: "Select All" checks every allowed image,
                // and anything else unchecks all of them.
                if (btnSelectAllImageText.Text == "Select All")
                {
                    ToggleImageCheckmarks(true);
                    btnSelectAllImageText.Text = "Deselect All";
                }
                else
                {
                    ToggleImageCheckmarks(false);
                    btnSelectAllImageText.Text = "Select All";
                }
            });
        }

        private void OnPickerSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_pageLoad)
            {
                Picker picker = (Picker)sender;
                int selectedIndex = picker.SelectedIndex;

                // An index of -1 means nothing is selected, so the stored interval is left
                // unchanged.
                if (selectedIndex != -1)
                {
                    AppSettings.SelectedSlideshowInterval = (string)picker.ItemsSource[selectedIndex];
                }

                if (Device.RuntimePlatform == "Android")
                {
                    DependencyService.Get<IAlarmService>().SetSlideshowAlarm();
                }
            }
        }

        private void PhotoListview_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clears the row selection so no row highlight stays on the list. Setting it to null
            // raises this event again with null values, which this check ignores, so it does not
            // loop.
            if (PhotoListview.SelectedItem != null || e.SelectedItem != null)
            {
                ((ListView)sender).SelectedItem = null;
            }
        }
    }
}
