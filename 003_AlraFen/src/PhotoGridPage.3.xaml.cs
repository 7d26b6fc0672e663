/*
 * Shows a picker-style list of trivia photos with a slideshow widget option, and gates some photos
 * and the slideshow behind a premium purchase overlay. InitializeComponent builds the whole view
 * tree in code and wires every handler, so the fields below are usable only after the constructor
 * runs. Selection and toggle handlers write choices into Settings and either navigate on or show
 * the shared purchase overlay. Each overlay variant reuses one set of controls and toggles which
 * buttons and text are visible. Purchase, restore and rewarded-ad buttons on that overlay hand off
 * to PaidFeatureControl or the rewarded-ad service.
 */
using System;
using System.Collections.Generic;
using CyteraTrivia.Services;
using Plugin.InAppBilling;
using Xamarin.Essentials;
using Xamarin.Forms;
using AlraFen.CustomControls;
using System.Linq;
using Syncfusion.SfPdfViewer.XForms;

namespace AlraFen
{
    public partial class PhotoGridPage : BackOverrideContentPage
    {
        Grid mainContentView;
        Button myBackButton;
        Label headerLabel;
        Switch switchSlideshow;
        Picker slideshowIntervalPicker;
        Frame btnSelectAllImage;
        Label btnSelectAllImageText;
        ListView PhotoListview;
        AbsoluteLayout PurchaseOverlayLayout;
        ContentView PurchaseOverlayContentView;
        Span spanPurchaseText;
        Button btnPurchase;
        Label txtOr;
        Button btnWatchAdDevicePhoto;
        Button btnWatchAdsPhotos;
        Button btnWatchAdsSlideshow;
        ActivityIndicator activityIndicator;

        public PhotoGridPage()
        {
            // Builds the controls in code; until this runs every field below is null.
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            // Hides the purchase overlay each time the page appears, so an overlay left open
            // before navigating away is not shown again on return.
            PurchaseOverlayLayout.IsVisible = false;

            Title = "Select Image";

#pragma warning disable CS0618 // Type or member is obsolete
            if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
            {
                PhotoListview.RowHeight = 200;
            }
#pragma warning restore CS0618 // Type or member is obsolete            
        }

        async void myBackButton_Clicked(object sender, EventArgs args)
        {
            await Navigation.PopAsync();
        }

        async void Stories_Clicked(object sender, EventArgs args)
        {
            // The tapped Button's ClassId must hold an integer, or int.Parse throws; the parsed
            // value is kept in Settings and picks the destination page.
            Settings.ActivityIndex = int.Parse((sender as Button).ClassId);
            if (Settings.ActivityIndex == 11)
            {
                await Navigation.PushAsync(new HiddenMickeys());
            }

            else if (Settings.ActivityIndex == 13 || Settings.ActivityIndex == 14)
            {
                await Navigation.PushAsync(new AdamsOriginialStory());
            }

            else if (Settings.ActivityIndex == 17)
            {
                PurchasingOverlay();
            }
            else
            {
                await Navigation.PushAsync(new StoryPage());
            }
        }

        void SwitchSlideshow_Toggled(System.Object sender, ToggledEventArgs e)
        {
            if (switchSlideshow.IsToggled)
            {
                slideshowIntervalPicker.ItemsSource = new List<string>() { "Until you go back", "1 Minute", "2 Minutes" };
                // The stored interval is one more than the picker index, with 0 meaning off: a
                // stored 2 selects index 1, "1 Minute", and a stored 0 gives index -1, no
                // selection.
                slideshowIntervalPicker.SelectedIndex = Settings.SlideshowTimerInterval - 1;
            }
            else
            {
                // Turning the switch off stores 0, which a later toggle-on maps back to no picker
                // selection.
                Settings.SlideshowTimerInterval = 0;
            }
        }

        void OnPickerSelectedIndexChanged(object sender, EventArgs e)
        {
            // A real selection is saved as index + 1 only while Externalstorageaccesmemes is
            // false; no selection or a set flag opens the slideshow purchase overlay instead.
            if (slideshowIntervalPicker.SelectedIndex != -1 && !Settings.Externalstorageaccesmemes)
            {
                Settings.SlideshowTimerInterval = slideshowIntervalPicker.SelectedIndex + 1;
            }
            else
            {
                ShowSlideshowPurchaseOverlay();
            }
        }

        void SelectAllImages_Clicked(System.Object sender, System.EventArgs e)
        {
            // Select All takes effect only while the slideshow switch is on; otherwise the
            // slideshow purchase overlay is shown.
            if (switchSlideshow.IsToggled)
            {
                Settings.Selectallimages = true;
            }
            else
            {
                ShowSlideshowPurchaseOverlay();
            }
        }

        void PhotoListview_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Ignores deselection (null) and any item that is not a TriviaPhoto.
            if (!(e.SelectedItem is TriviaPhoto item))
                return;

            Settings.Selectedcontentindex = int.Parse((e.SelectedItem as TriviaPhoto).ContentIndex);

            // In activity 16, six specific content indexes are held back for non-premium users and
            // open the device-photo overlay instead of the story page.
            if (Settings.ActivityIndex == 16 && Settings.Premiumpurchase == false && (Settings.Selectedcontentindex == 183 || Settings.Selectedcontentindex == 105 || Settings.Selectedcontentindex == 204 || Settings.Selectedcontentindex == 155 || Settings.Selectedcontentindex == 71 || Settings.Selectedcontentindex == 187))
            {
                DevicePhotoOverlay();
            }
            else
            {
                Settings.LastSelectedImageName = item.Caption;
                Settings.LastSelectedImageSource = item.Image;
                // ContentIndex is parsed again here; a non-numeric value throws before navigation.
                Settings.SlideshowContentIndex = int.Parse((e.SelectedItem as TriviaPhoto).ContentIndex);
                Settings.UserEnteredAppThroughDeepLink = false;
                Navigation.PushAsync(new StoryPage());
            }
        }

        /// <summary>
        /// Configures the overlay with only the single-ad button, hiding the purchase button and
        /// its "or" label.
        /// </summary>
        void DevicePhotoOverlay()
        {
            txtOr.IsVisible = false;
            btnPurchase.IsVisible = false;
            PurchaseOverlayLayout.IsVisible = true;
            spanPurchaseText.Text = " images are renamed photos of locations at Disneyland. By upgrading to the premium version you will unlock these images";
            btnWatchAdDevicePhoto.IsVisible = true;
            btnWatchAdsPhotos.IsVisible = false;
            btnWatchAdsSlideshow.IsVisible = false;

#pragma warning disable CS0618 // Type or member is obsolete
            if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
#pragma warning restore CS0618 // Type or member is obsolete
            {
                Frame.WidthRequest = LargeScreenSize;
            }
        }

        /// <summary>
        /// Configures the overlay with the purchase button, "or", and the five-ad slideshow button.
        /// </summary>
        void ShowSlideshowPurchaseOverlay()
        {
            btnPurchase.IsVisible = true;
            txtOr.IsVisible = true;
            PurchaseOverlayLayout.IsVisible = true;
            spanPurchaseText.Text = "The slide show and select all feature is available with the premium version of the app. To see what is included with the premium version tap ";
            btnWatchAdDevicePhoto.IsVisible = false;
            btnWatchAdsPhotos.IsVisible = false;
            btnWatchAdsSlideshow.IsVisible = true;

#pragma warning disable CS0618 // Type or member is obsolete
            if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
#pragma warning restore CS0618 // Type or member is obsolete
            {
                Frame.WidthRequest = LargeScreenSize;
            }
        }

        void ShowIncludedWithPremium(object sender, EventArgs e)
        {
            var pdfUri = new Uri("https://files.example/premium-features.pdf");

            #pragma warning disable CS0618 // Type or member is obsolete
            // On tablets a PDF viewer is created and the overlay closed; on other devices the
            // system opens the PDF link.
            if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
            #pragma warning restore CS0618 // Type or member is obsolete
            {
                var pdfViewer = new SfPdfViewer();
                pdfViewer.DocumentSource = pdfUri;
                PurchaseOverlayLayout.IsVisible = false;
            }
            else
            {
                Device.OpenUri(pdfUri);
            }
        }

        async void BtnNoThankYou_Clicked(System.Object sender, System.EventArgs e)
        {
            PurchaseOverlayLayout.IsVisible = false;
            // Activity 19 leaves this page entirely instead of just closing the overlay.
            if (Settings.ActivityIndex == 19)
            {
                PurchaseOverlayLayout.IsVisible = true;
                await Navigation.PopAsync();
            }
        }

        async void BtnPurchase_Clicked(System.Object sender, System.EventArgs e)
        {
            // Disabling the button prevents a second purchase from starting while one is in
            // flight.
            btnPurchase.IsEnabled = false;
            activityIndicator.IsVisible = true;
            activityIndicator.IsRunning = true;
            await PaidFeatureControl.Instance.PurchaseAsync(PaidFeatureControl.PREMIUM_VERSION_PURCHASE).ContinueWith((obj) =>
            {
                // The continuation may run off the UI thread, so control changes and navigation
                // are posted to the main thread; success is read from Settings.Premiumpurchase
                // rather than from the task result.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    btnPurchase.IsEnabled = true;
                    if (Settings.Premiumpurchase == true)
                    {
                        PurchaseOverlayLayout.IsVisible = false;
                        await Navigation.PopToRootAsync();
                    }
                });
            });
            // The await finishes once the main-thread work has been posted, so the spinner can
            // hide before that posted work runs.
            activityIndicator.IsVisible = false;
            activityIndicator.IsRunning = false;
        }

        async void CheckForPreviousPurchase(object sender, EventArgs e)
        {
            activityIndicator.IsVisible = true;
            activityIndicator.IsRunning = true;
            await PaidFeatureControl.Instance.CheckForPreviousPurchase(PaidFeatureControl.PREMIUM_VERSION_PURCHASE).ContinueWith( (obj) =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Re-enables the purchase button even though this restore path did not disable
                    // it, and leaves the page when premium is now set.
                    btnPurchase.IsEnabled = true;           
                    if (Settings.Premiumpurchase == true)
                    {
                        PurchaseOverlayLayout.IsVisible = false;
                        await Navigation.PopToRootAsync();
                    }
                });
            });
            activityIndicator.IsVisible = false;
            activityIndicator.IsRunning = false;
       
        }

        void btnWatchAdDevicePhoto_Clicked(System.Object sender, System.EventArgs e)
        {
            // Shows the ad only when the rewarded video service reports one ready; otherwise
            // reports a network error.
            if (DependencyService.Resolve<IRewardVideoAd>().RewardedVideoReady)
            {
                Settings.HasUsedRewardedAdDevicePhoto = false;
                ShowRewardedVideo(sender, e);
            }
            else
            {
                PaidFeatureControl.Instance.ShowNoNetworkError();
            }
        }

        void btnWatchAdsPhotos_Clicked(System.Object sender, System.EventArgs e)
        {
            if (DependencyService.Resolve<IRewardVideoAd>().RewardedVideoReady)
            {
                // Clears both the used and completed flags for the two-photo reward before the ad
                // starts.
                Settings.HasUsedRewardedAdTwoPhotos = false;
                Settings.HasUsedRewardedAdTwoPhotosComplete = false;
                ShowRewardedVideo(sender, e);
            }
            else
            {
                PaidFeatureControl.Instance.ShowNoNetworkError();
            }
        }

        void btnWatchAdsSlideshow_Clicked(System.Object sender, System.EventArgs e)
        {
            if (DependencyService.Resolve<IRewardVideoAd>().RewardedVideoReady)
            {
                // Clears both five-ad slideshow flags before the ad starts.
                Settings.HasUsedRewardedAdFiveTimes = false;
                Settings.HasUsedRewardedAdFiveComplete = false;
                ShowRewardedVideo(sender, e);
            }
            else
            {
                PaidFeatureControl.Instance.ShowNoNetworkError();
            }
        }

        void ShowRewardedVideo(object sender, EventArgs args)
        {
            DoShowRewardedVideo();
        }

        /// <summary>
        /// Children of the final AbsoluteLayout are stacked in order, so the overlay covers the
        /// page content and the activity indicator sits above both. The switch, picker and Select
        /// All frame bind to SlideshowEnabled on the page's BindingContext. All overlay variants
        /// share spanPurchaseText and the buttons created here, which the show methods then toggle.
        /// </summary>
        void InitializeComponent()
        {
            void FillAbsolute(View view, Rectangle bounds)
            {
                AbsoluteLayout.SetLayoutBounds(view, bounds);
                AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.All);
            }

            Button CreateOverlayButton(string text, EventHandler clicked, bool isVisible)
            {
                var button = new Button
                {
                    IsVisible = isVisible,
                    Text = text,
                    Margin = new Thickness(0, 5, 0, 0),
                    HorizontalOptions = LayoutOptions.Center,
                    CornerRadius = 15,
                    BorderColor = Color.DarkGray,
                    BorderWidth = 1,
                    BackgroundColor = Color.FromHex("#E8E8E8"),
                    Padding = new Thickness(5)
                };
                button.SetDynamicResource(VisualElement.StyleProperty, "AutoSizeFontSmlToMcroButton");
                button.Clicked += clicked;
                return button;
            }

            Title = "Select Image";
            SetValue(BackOverrideContentPage.EnableBackButtonOverrideProperty, true);
            NavigationPage.SetHasNavigationBar(this, false);

            myBackButton = new Button
            {
                HeightRequest = 50,
                WidthRequest = 50,
                HorizontalOptions = LayoutOptions.Start,
                FontSize = 20,
                ImageSource = (ImageSource)Application.Current.Resources["BackButtonIcon"],
                BackgroundColor = Color.Transparent
            };
            myBackButton.Clicked += myBackButton_Clicked;

            headerLabel = new Label
            {
                HeightRequest = 50,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "Select Image",
                FontSize = 20,
                TextColor = Color.White
            };

            var headerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 30, 0, 0) : new Thickness(0),
                Children = { myBackButton, headerLabel }
            };
            headerLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "SelectedAppThemeColorOp80");

            switchSlideshow = new Switch();
            switchSlideshow.Toggled += SwitchSlideshow_Toggled;
            switchSlideshow.SetBinding(Switch.IsToggledProperty, "SlideshowEnabled");

            slideshowIntervalPicker = new Picker
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(10, 0)
            };
            slideshowIntervalPicker.SelectedIndexChanged += OnPickerSelectedIndexChanged;
            slideshowIntervalPicker.SetBinding(VisualElement.IsEnabledProperty, "SlideshowEnabled");

            btnSelectAllImageText = new Label
            {
                Style = (Style)Application.Current.Resources["CustomAppButtonTextStyle"],
                Text = "Select All"
            };

            var selectAllTap = new TapGestureRecognizer();
            selectAllTap.Tapped += SelectAllImages_Clicked;

            btnSelectAllImage = new Frame
            {
                Style = (Style)Application.Current.Resources["CustomAppShowAllButtonStyle"],
                VerticalOptions = LayoutOptions.Center,
                Content = btnSelectAllImageText
            };
            btnSelectAllImage.SetBinding(VisualElement.IsEnabledProperty, "SlideshowEnabled");
            btnSelectAllImage.GestureRecognizers.Add(selectAllTap);

            var slideshowLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                IsVisible = true,
                Children =
                {
                    new Label { Text = "Widget Slideshow", VerticalOptions = LayoutOptions.Center },
                    switchSlideshow,
                    slideshowIntervalPicker,
                    btnSelectAllImage
                }
            };

            PhotoListview = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                Margin = new Thickness(0),
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = new DataTemplate(new PhotoItemTemplate { root = this }.LoadDataTemplate)
            };
            PhotoListview.ItemSelected += PhotoListview_ItemSelected;

            var contentLayout = new StackLayout
            {
                Padding = new Thickness(5, 5, 5, 0),
                Children =
                {
                    slideshowLayout,
                    PhotoListview,
                    new AdBanner
                    {
                        HeightRequest = 50,
                        WidthRequest = 320,
                        Size = AdBanner.Sizes.Standardbanner,
                        BackgroundColor = Color.Transparent
                    }
                }
            };
            Grid.SetRow(contentLayout, 1);

            mainContentView = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                },
                Children = { headerLayout, contentLayout }
            };
            FillAbsolute(mainContentView, new Rectangle(0, 0, 1, 1));

            var blurImage = new Image
            {
                Source = "BlurOverlay.jpg",
                Opacity = 0.97,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Aspect = Aspect.Fill
            };
            FillAbsolute(blurImage, new Rectangle(0, 0, 1, 1));

            var closeButton = new Button
            {
                Text = "X",
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                TextColor = Color.Gray,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                Padding = new Thickness(0),
                Margin = new Thickness(0, 0, 0, 10),
                WidthRequest = 30,
                HeightRequest = 30,
                CornerRadius = 15,
                BorderColor = Color.Gray,
                BorderWidth = 2
            };
            closeButton.Clicked += BtnNoThankYou_Clicked;

            spanPurchaseText = new Span
            {
                Text = "This feature is available with the premium version of the app. To see what is included with the premium version tap ",
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                TextColor = Color.Black
            };

            var premiumInfoTap = new TapGestureRecognizer();
            premiumInfoTap.Tapped += ShowIncludedWithPremium;
            var premiumInfoSpan = new Span
            {
                Text = "here",
                TextColor = Color.Blue,
                TextDecorations = TextDecorations.Underline
            };
            premiumInfoSpan.GestureRecognizers.Add(premiumInfoTap);

            var purchaseTextLayout = new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 30),
                Children =
                {
                    new Label
                    {
                        HorizontalTextAlignment = TextAlignment.Center,
                        FormattedText = new FormattedString
                        {
                            Spans = { spanPurchaseText, premiumInfoSpan, new Span { Text = "." } }
                        }
                    }
                }
            };

            btnPurchase = CreateOverlayButton("set in cs", BtnPurchase_Clicked, true);
            txtOr = new Label { Text = "or", IsVisible = false, HorizontalOptions = LayoutOptions.Center };
            btnWatchAdDevicePhoto = CreateOverlayButton("Watch A Short Ad To Upload A Photo", btnWatchAdDevicePhoto_Clicked, false);
            btnWatchAdsPhotos = CreateOverlayButton("Watch A Short Ad To Unlock 2 Random Photos", btnWatchAdsPhotos_Clicked, false);
            btnWatchAdsSlideshow = CreateOverlayButton("Watch 5 Short Ads To Unlock The Slideshow", btnWatchAdsSlideshow_Clicked, false);
            btnWatchAdsSlideshow.HeightRequest = 30;

            var purchaseButtonsLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Children = { btnPurchase, txtOr, btnWatchAdDevicePhoto, btnWatchAdsPhotos, btnWatchAdsSlideshow }
            };

            var microSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
            var restoreTap = new TapGestureRecognizer();
            restoreTap.Tapped += CheckForPreviousPurchase;
            var restoreSpan = new Span
            {
                Text = "here",
                TextColor = Color.Blue,
                TextDecorations = TextDecorations.Underline,
                FontSize = microSize
            };
            restoreSpan.GestureRecognizers.Add(restoreTap);

            var restoreLabel = new Label
            {
                Margin = new Thickness(0, 15, 0, 0),
                HorizontalTextAlignment = TextAlignment.Center,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = "Already purchased? Tap ", TextColor = Color.Black, FontSize = microSize },
                        restoreSpan,
                        new Span { Text = " to verify.", TextColor = Color.Black, FontSize = microSize }
                    }
                }
            };

            PurchaseOverlayContentView = new ContentView
            {
                IsVisible = true,
                Padding = new Thickness(20, 0),
                Content = new Frame
                {
                    CornerRadius = 25,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    Content = new StackLayout
                    {
                        Children = { closeButton, purchaseTextLayout, purchaseButtonsLayout, restoreLabel }
                    }
                }
            };
            FillAbsolute(PurchaseOverlayContentView, new Rectangle(0, 0, 1, 1));

            PurchaseOverlayLayout = new AbsoluteLayout
            {
                IsVisible = false,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { blurImage, PurchaseOverlayContentView }
            };
            FillAbsolute(PurchaseOverlayLayout, new Rectangle(0, 0, 1, 1));

            activityIndicator = new ActivityIndicator
            {
                IsRunning = false,
                IsVisible = false,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            FillAbsolute(activityIndicator, new Rectangle(0.5, 0.5, 1, 1));

            Content = new AbsoluteLayout
            {
                Children = { mainContentView, PurchaseOverlayLayout, activityIndicator }
            };
        }
    }    
}
