/*
 * Code-behind for the photo grid page's premium gating, covering adding a user's own device photo,
 * deleting it, restoring a purchase and rewarded-ad unlocks. Free users without credits get the
 * purchase pop-up, and the rewarded-ad flows add credits or unlocks to AppSettings before calling
 * the gated action or rebuilding the grid. A device photo is kept as two copies with the same file
 * name, a screen-sized image in "UDCUserPhotos" and a 300-pixel thumbnail in "UDCUserPhotoThumbs".
 * Deletion finds the thumbnail by swapping those folder names in the path. Each flow ends by
 * calling CreateGridAndSetSelected and, for the ad flows, ClosePurchasePopUp, so the page reflects
 * the new state.
 */
using Syncfusion.SfBadgeView.XForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AlraFen.CustomControls;
using AlraFen.Models;
using AlraFen.Services;
using AlraFen.Interfaces;
using Xamarin.Essentials;
using AlraFen.Enums;
using Microsoft.AppCenter.Analytics;
using FFImageLoading;
using Microsoft.AppCenter.Crashes;

namespace AlraFen
{
    public partial class PhotoGridPage : BackOverrideContentPage
    {
        private async void addDevicePhoto_Tapped()
        {
            try
            {
                // The full app skips this gate entirely. A free user needs at least one
                // device-photo credit, which ShowAdAndDevicePhoto grants.
                if (!AppSettings.FullApp && AppSettings.RewardedAdDevicePhotoCredits <= 0)
                {
                    // The watch-an-ad option and its "or" text are shown only when the rewarded ad
                    // reports a USA user. Other users see just the purchase offer.
                    // ClosePurchasePopUp hides these controls again.
                    if (rewardedAd.IsInUSA)
                    {
                        spanPurchaseText.Text = "This feature is available with the premium version of the app or you can watch a short ad to upload a photo. To see what is included with the premium version tap ";
                        btnWatchAdDevicePhoto.IsVisible = true;
                        txtOr.IsVisible = true;
                    }
                    ShowPurchasePopUp(AdTypeEnum.AddDevicePhoto);
                    return;
                }
                else
                {
                    await DisplayPopUp.GeneralDontShowAgain(Content as AbsoluteLayout,
                        PopUpTypeEnum.AddUserDevicePhoto,
                        "Add Your Own Photo",
                        "This feature makes a COPY of your photo. This will not alter your original photo.\n\nYou are the only person who will have access to or see the photo that you add. The photo lives only on your device. ");

                    // A Denied status cannot be fixed by asking again, so the user is offered the
                    // settings screen instead. Any other non-granted status goes through a normal
                    // permission request.
                    PermissionStatus status = await Permissions.CheckStatusAsync<Permissions.Photos>();
                    if (status != PermissionStatus.Granted)
                    {
                        if (status == PermissionStatus.Denied)
                        {
                            INotificationHelper notificationHelper = DependencyService.Get<INotificationHelper>();
                            bool openSettings = await DisplayPopUp.GeneralOkCancel(Content as AbsoluteLayout, "Required!", AppSettings.CurrentAppNameText + " needs permission to the photos on this device to use this feature. In the Settings screen please tap on Photos and select \"Read and Write\".", "Continue To Settings Screen", "Continue Blocking Photos");

                            if (openSettings)
                            {
                                // Runs only when the user picks "Continue To Settings Screen". The
                                // method still returns afterwards, so the user must tap add again
                                // once access is granted.
                                notificationHelper.GetNotificationPermissionsDependency();
                            }
                            return;
                        }
                        else
                        {
                            status = await Permissions.RequestAsync<Permissions.Photos>();
                            if (status != PermissionStatus.Granted)
                            {
                                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "Required!", AppSettings.CurrentAppNameText + " needs permission to the photos on this device to use this feature.", "OK");
                                return;
                            }
                        }

                        
                    }

                    await CrossMedia.Current.Initialize();

                    if (!CrossMedia.Current.IsPickPhotoSupported)
                    {
                        await DisplayPopUp.GeneralOk(Content as AbsoluteLayout,"Photos Not Supported", ":( Permission not granted to photos.", "OK");
                        return;
                    }

                    // Both resize bounds come from the main display's pixel size. The picked photo
                    // is then shrunk to fit within them with its aspect ratio kept.
                    int photoResizeHeight = Convert.ToInt32(DeviceDisplay.MainDisplayInfo.Height);
                    int photoResizeWidth = Convert.ToInt32(DeviceDisplay.MainDisplayInfo.Width);

                    var photo = await CrossMedia.Current.PickPhotoAsync(new Plugin.Media.Abstractions.PickMediaOptions()
                    {
                        MaxWidthHeight = Convert.ToInt32(DeviceDisplay.MainDisplayInfo.Height),
                        PhotoSize = PhotoSize.MaxWidthHeight,
                        CompressionQuality = 85,
                    });

                    // A null result means the picker was dismissed. Returning here leaves the
                    // credit untouched and the grid unchanged.
                    if (photo == null)
                    {
                        return;
                    }

                    var fileExtension = Path.GetExtension(photo.Path);
                    // The tick count gives a new name for each add, while the original extension
                    // is kept. The full image and the thumbnail share this name, and
                    // DeleteUserPhotoButton_Clicked relies on that.
                    string newFileName = DateTime.Now.Ticks.ToString();

                    // The picked stream is copied into memory so the same bytes can be resized
                    // twice, once for the full copy and once for the thumbnail.
                    var pickedImageByteArray = new MemoryStream();
                    var pickedImageStream = photo.GetStreamWithImageRotatedForExternalStorage();
                    pickedImageStream.CopyTo(pickedImageByteArray);

                    var stream = new MemoryStream(DependencyService.Get<IMediaService>().ResizeBitmapKeepAspect(pickedImageByteArray.ToArray(), photoResizeWidth, photoResizeHeight));

                    // The saved file's path becomes the selected image, so the new photo is what
                    // CreateGridAndSetSelected marks at the end.
                    AppSettings.SelectedImage = DependencyService.Get<IFileService>().SavePicture(newFileName + fileExtension, stream, "UDCUserPhotos");

                    if (AppSettings.SlideshowEnabled)
                    {
                        // The list is read, changed and assigned back, so the AppSettings setter
                        // receives the updated list rather than relying on a change made only in
                        // place.
                        var selectedImages = AppSettings.SelectedImages;
                        selectedImages.Add(AppSettings.SelectedImage);
                        AppSettings.SelectedImages = selectedImages;
                    }

                    stream.Dispose();

                    // The thumbnail is made from the original picked bytes, not the
                    // already-resized copy, and is bounded to 300 by 300 pixels.
                    var streamThumbImage = new MemoryStream(DependencyService.Get<IMediaService>().ResizeBitmapKeepAspect(pickedImageByteArray.ToArray(), 300, 300));

                    DependencyService.Get<IFileService>().SavePicture(newFileName + Path.GetExtension(photo.Path), streamThumbImage, "UDCUserPhotoThumbs");
                    streamThumbImage.Dispose();
                }
            }
            catch (MediaPermissionException ex)
            {
                // Every failure path returns before the analytics event and credit decrement
                // below, so a failed attempt does not use up a rewarded credit.
                Crashes.TrackError(ex);
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout,
                    "Need Permissions",
                    AppSettings.CurrentAppNameText + " needs permission to perform this action!", "Close");
                return;
            }
            catch ( Exception ex)
            {
                Crashes.TrackError(ex);
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "Something went wrong!", "Sorry but something went wrong please make sure you are selecting a photo and try again or choose a different photo", "Close");
                return;
            }

            Analytics.TrackEvent("Device Photo Uploaded");

            // Credits are consumed only by free users and only after a photo was actually saved.
            // For example, one watched ad raises credits from 0 to 1, and a successful add brings
            // them back to 0.
            if (!AppSettings.FullApp)
            {
                AppSettings.RewardedAdDevicePhotoCredits--;
            }
            CreateGridAndSetSelected();
        }

        //This is for user to delete their own photos
        private async void DeleteUserPhotoButton_Clicked(object sender, EventArgs args)
        {
            ImageButton senderButton = (ImageButton)sender;
            // CommandParameter holds the full path of the image in "UDCUserPhotos". Replacing that
            // folder name yields the matching thumbnail path.
            string tappedImage = senderButton.CommandParameter.ToString();

            await DisplayPopUp.GeneralDontShowAgain(Content as AbsoluteLayout,
                PopUpTypeEnum.DeleteUserDevicePhoto,
                "", 
                "Deleting this photo will only delete the COPY of the photo that was created when you added it to the app. It will not not delete the original photo from your device.");

            // The confirmation pop-up shows the thumbnail copy rather than the full-size image.
            bool confirmDelete = await DisplayPopUp.ConfirmDeletePhoto(Content as AbsoluteLayout, tappedImage.Replace("UDCUserPhotos", "UDCUserPhotoThumbs"));

            if (confirmDelete)
            {
                File.Delete(tappedImage); 
                File.Delete(tappedImage.Replace("UDCUserPhotos", "UDCUserPhotoThumbs"));
            }

            // The tapped path is passed with false, which here goes with the photo's removal, so
            // the selection does not keep pointing at the removed photo.
            UpdateSelectedImages(new List<string> { tappedImage }, false);

            CreateGridAndSetSelected();
        }

        private void ShowIncludedWithPremium(object sender, EventArgs e)
        {
            // Not awaited, so the handler returns while the premium description page is still
            // being pushed.
            Navigation.PushAsync(new PremiumDescriptionPage());
        }

        private async void CheckForPreviousPurchase(object sender, EventArgs e)
        {
            PurchaseService purchaseService = new PurchaseService();
            // Restores a purchase made earlier rather than starting a new one.
            bool purchaseSuccess = await purchaseService.WasItemPurchased();

            if (purchaseSuccess)
            {
                // The overlay fades out over 300 ms before ClosePurchasePopUp hides it. The grid
                // is then rebuilt so items unlocked by the restored purchase appear.
                await PurchaseOverlayLayout.FadeTo(0, 300);
                ClosePurchasePopUp();
                CreateGridAndSetSelected();
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout,"Confirmed!","Your purchase has been reinstated.","OK");
            }
            else
            {
                bool ContactDev = await DisplayPopUp.GeneralOkCancel(Content as AbsoluteLayout, "Purchase Not Found!", "We could not find your previous purchase would you like to contact the developer?", "Contact Developer", "No Thank You");
                if (ContactDev)
                {
                    // Offered only when no earlier purchase was found and the user chooses to
                    // contact the developer.
                    await EmailService.SendContactDeveloperEmail();
                }
            }
        }

        public async Task<bool> ShowAd()
        {
            ShowHideActivityIndicator(true);

            // The loop checks every 500 ms for the ad to load. When count reaches 60, about 30
            // seconds have passed, and the check below treats that as a timeout and returns false
            // without showing the ad.
            int timeoutLimit = 60;
            int count = 0;
            while (rewardedAd.IsLoaded == false && count <= timeoutLimit)
            {
                await Task.Delay(500);
                count++;
            }

            // The indicator is hidden before either outcome, so it never stays visible while the
            // ad itself plays.
            ShowHideActivityIndicator(false);

            if (count >= timeoutLimit)
            {
                return false;
            }

            // The result reports whether the video ad ended with a reward. The callers grant their
            // unlock only when it is true.
            return await rewardedAd.StartRewardedVideoAd();
        }

        private async void ShowAdAndRewardRandomPhotos()
        {
            // Each watched ad unlocks photos from the master list that are not yet unlocked. The
            // loop repeats while the congratulations pop-up returns true.
            List<string> allPhotosList = AppSettings.MasterPhotoList;

            var unlockMore = true;
            List<string> unlockedRandomPhotos = new List<string>();

            while (unlockMore)
            {
                var success = await ShowAd();
                if (!success)
                {
                    unlockMore = false;
                    await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "", "No additional photos were rewarded.", "Close");
                }
                else
                {
                    // Remaining photos are recomputed after every ad, so photos unlocked earlier
                    // in the loop are not drawn again.
                    var remainingPhotos = allPhotosList.Where(i => !AppSettings.UnlockedImages.Contains(i)).ToList();

                    var rnd = new Random();

                    List<string> randomPhotos = null;

                    var allUnlocked = false;

                    // With three or fewer photos left, the ad unlocks all of them at once, in
                    // shuffled order, and the pop-up is told everything is unlocked. For example,
                    // 5 remaining gives 2 photos, while 3 remaining gives all 3. With 0 remaining
                    // the list is empty.
                    if (remainingPhotos.Count <= 3)
                    {
                        randomPhotos = remainingPhotos.OrderBy(x => rnd.Next()).Take(remainingPhotos.Count).ToList();
                        allUnlocked = true;
                        Analytics.TrackEvent("Unlocked All Photos");

                    }
                    else
                    {
                        randomPhotos = remainingPhotos.OrderBy(x => rnd.Next()).Take(2).ToList();
                    }

                    // Read, extend and reassign, so the AppSettings setter stores the enlarged
                    // unlocked list.
                    var tempUnlockedImages = AppSettings.UnlockedImages;
                    tempUnlockedImages.AddRange(randomPhotos);
                    unlockedRandomPhotos.AddRange(randomPhotos);
                    AppSettings.UnlockedImages = tempUnlockedImages;

                    unlockMore = await DisplayPopUp.CongratulationsTwoNewPhotos(Content as AbsoluteLayout, randomPhotos, allUnlocked);
                }
            }

            CreateGridAndSetSelected();

            ClosePurchasePopUp();
        }

        private void ClosePurchasePopUp()
        {
            // Hides every ad button, the "or" text and the overlay. Each ad option therefore
            // starts hidden the next time the purchase pop-up opens, unless code such as the USA
            // check re-shows it.
            txtOr.IsVisible = false;
            btnWatchAdsPhotos.IsVisible = false;
            btnWatchAdsSlideshow.IsVisible = false;
            btnWatchAdDevicePhoto.IsVisible = false;
            PurchaseOverlayLayout.IsVisible = false;
        }

        public void ShowHideActivityIndicator(bool showHide)
        {
            activityIndicator.IsVisible = showHide;
            activityIndicator.IsRunning = showHide;
        }

        private void btnWatchAdsPhotos_Clicked(object sender, EventArgs e)
        {
            // The pop-up is closed before the ad starts, so the ad and later pop-ups are not shown
            // over the purchase overlay.
            ClosePurchasePopUp();
            ShowAdAndRewardRandomPhotos();
        }

        private async void BtnNoThankYou_Tapped(object sender, EventArgs e)
        {
            await PurchaseOverlayLayout.FadeTo(0, 300);
            ClosePurchasePopUp();
            // Declining the offer also turns the slideshow switch off.
            switchSlideshow.IsToggled = false;
        }

        private void btnWatchAdsSlideshow_Clicked(object sender, EventArgs e)
        {
            ClosePurchasePopUp();
            ShowAdAndRewardSlideshow();
        }

        private async void ShowAdAndRewardSlideshow()
        {
            var unlockMore = true;

            while (unlockMore)
            {
                var success = await ShowAd();
                if (!success)
                {
                    unlockMore = false;
                    await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "", "Slideshow was not rewarded.", "Close");
                }
                else
                {
                    // Each rewarded ad adds one slideshow credit, and the fifth unlocks the
                    // slideshow for good. For example, going from 4 credits to 5 sets
                    // SlideshowUnlocked and turns the switch on.
                    AppSettings.RewardedAdSlideshowCredits++;
                    if (AppSettings.RewardedAdSlideshowCredits >= 5)
                    {
                        AppSettings.SlideshowUnlocked = true;
                        switchSlideshow.IsToggled = true;
                    }
                    unlockMore = await DisplayPopUp.CongratulationsSlideshow(Content as AbsoluteLayout);
                }
            }

            CreateGridAndSetSelected();
            ClosePurchasePopUp();
        }

        private void btnWatchAdDevicePhoto_Clicked(object sender, EventArgs e)
        {
            ClosePurchasePopUp();
            ShowAdAndDevicePhoto();
        }

        private async void ShowAdAndDevicePhoto()
        {
            var success = await ShowAd();
            if (!success)
            {
                await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, "", "Something went wrong, please try again.", "Close");
            }
            else
            {
                // The credit is added before calling addDevicePhoto_Tapped, so its gate lets the
                // user through. That method spends the credit only after a photo is saved.
                AppSettings.RewardedAdDevicePhotoCredits++;
                // The call is async void and is not awaited. ClosePurchasePopUp below runs as soon
                // as addDevicePhoto_Tapped reaches its first await, while its pop-ups and picker
                // continue.
                addDevicePhoto_Tapped();
            }

            ClosePurchasePopUp();
        }

        private async void myBackButton_Clicked(object sender, EventArgs e)
        {
            // An open pop-up is removed from the layout by its ClassId, and DisplayPopUp then
            // resets the results of its pop-ups before navigation is considered.
            if (DisplayPopUp.PopUpIsOpen)
            {
                var popUpView = (Content as AbsoluteLayout).Children.Where(w => w.ClassId == nameof(DisplayPopUp)).FirstOrDefault();
                if (popUpView != null)
                {
                    (Content as AbsoluteLayout).Children.Remove(popUpView);
                }
                
                DisplayPopUp.SetDefaultResultsFrorAllTCS();
            }

            bool naviigateAway = true;
            // A slideshow needs at least 2 selected images. Choosing "Turn Off Slideshow" turns it
            // off and continues back, while "Pick More Images" keeps the user on this page.
            if (AppSettings.SlideshowEnabled && AppSettings.SlideshowEnabled && AppSettings.SelectedImages.Count < 2)
            {
                bool dontShowAgain = await DisplayPopUp.GeneralOkCancel(Content as AbsoluteLayout, "Turning Off Slideshow", "At least 2 images need to be selected to enable the slideshow feature!", "Turn Off Slideshow", "Pick More Images");

                if (dontShowAgain) { switchSlideshow.IsToggled = false; }
                else { naviigateAway = false; }
            }

            if (naviigateAway)
            {
                // Navigation runs on the main thread. The base back-button handling runs first,
                // then this page is popped.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    base.OnBackButtonPressed();
                    await Navigation.PopAsync();
                });
            }
           
        }

    }
}
