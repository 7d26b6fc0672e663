/*
 * The main page's code-behind: it runs a crossfading background slideshow, keeps a day-count label
 * current, handles iOS notification permission prompts and builds a two-group drawer menu whose
 * items run navigation or email actions. OnAppearing does the setup each time the page shows: it
 * starts the slideshow, opens any stored incoming notification, rebuilds binding contexts and the
 * menu, and then sets menu badges. OnDisappearing undoes part of this by removing any open pop-up
 * and stopping the slideshow timer. The menu list is shared state: it is rebuilt on every
 * appearance and then read by the badge methods, so badges must be set after the menu is built.
 */
#region Namespaces

using AlraFen.Enums;
using AlraFen.ExtentionMethods;
using AlraFen.Interfaces;
using AlraFen.Models;
using AlraFen.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
#endregion

namespace AlraFen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPageNew : ContentPage
    {
        #region Variables
        /// <summary>
        /// Holds the two menu groups built by PopulateHamburgerMenu; it is replaced on every
        /// appearance, and CheckForNewBlogPosts indexes group 0 to find the news item.
        /// </summary>
        private List<HamburgerMenuItemListModel> HamburgerMenuItems = new List<HamburgerMenuItemListModel>();
        bool ColorChooserOpen;
        /// <summary>
        /// Raised for the span of the constructor's setup and of OnAppearing's setup, then lowered
        /// again.
        /// </summary>
        bool _pageLoad;
        /// <summary>
        /// Raised at the end of the constructor and lowered at the start of OnAppearing.
        /// </summary>
        bool _betweenConstructorAndOnAppearing;
        bool popDateSelected;
        bool popCyteraHotelSelected;
        /// <summary>
        /// Recreated by StartSlideshowIfEnabled on each appearance and stopped in OnDisappearing.
        /// </summary>
        StoppableTimerService slideshowTimer;
        #endregion

        #region Constructor
        public MainPageNew()
        {
            _pageLoad = true;

            InitializeComponent();
            // Templates are assigned in code after InitializeComponent, because the list view
            // exists only once the XAML has been loaded.
            HamburgerMenuListView.GroupHeaderTemplate = CreateMenuHeadingTemplate();
            HamburgerMenuListView.ItemTemplate = CreateMenuItemTemplate();
            // Schedules the first midnight refresh; UpdateUIAtMidnight reschedules itself each
            // time it fires, so this single call keeps the label current for the life of the page.
            UpdateUIAtMidnight();

            _pageLoad = false;

            _betweenConstructorAndOnAppearing = true;

            // On iOS, when the first-time questions are answered and permission is already
            // granted, notifications are disabled or reset during construction.
            if (Device.RuntimePlatform == Device.iOS)
            {
                if (AppSettings.FirstTimeUseQuestionsAnswered)
                {
                    if (DependencyService.Get<INotificationHelper>().IOSNotificationPermissionsIsGrantedDependency())
                    {
                        DisableOrResetNotificationsIfIOS();
                    }
                }
            }
        }
        #endregion

        #region Hamburger
        void hamburgerButton_Clicked(object sender, EventArgs e)
        {
            navigationDrawer.ToggleDrawer();
        }
        void HamburgerMenuListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // The as casts give null for anything that is not a HamburgerMenuItem, and also when
            // the selection is cleared below, which raises this event again; the null check makes
            // that second event do nothing.
            var selectedItem = (sender as ListView).SelectedItem as HamburgerMenuItem;

            if (selectedItem != null)
            {
                navigationDrawer.ToggleDrawer();
                // Clears the item's new flag before its action runs, so the badge is gone when the
                // menu is rebuilt on the next appearance.
                selectedItem.IsMenuItemNew(false);
                selectedItem.MenuAction();
                ((ListView)sender).SelectedItem = null;
            }
        }
        /// <summary>
        /// Declared async void so it fits the parameterless MenuAction slot; the menu handler does
        /// not wait for the email to finish.
        /// </summary>
        private async void ContactMe()
        {
           await EmailService.SendContactMeEmail();
        }
        private async void AskAQuestion()
        {
           await EmailService.SendAskAQuestionEmail();
        }
        private async void AppHelp()
        {
            await EmailService.SendAppHelpEmail();
        }
        /// <summary>
        /// Crossfades two stacked images. The one that is visible (opacity not 0) fades out over
        /// 500 ms while the other, given the next photo, fades in. For example, with image1 at 1,
        /// image2 gets the new source and they swap opacities; the next call then takes the else
        /// branch.
        /// </summary>
        public async void LoadNextBackground()
        {
            if (imgBackgroundImage1.Opacity != 0)
            {
                imgBackgroundImage2.Source = AppSettingsService.GetNextPhotoForSlideshow();
                await Task.WhenAll(imgBackgroundImage1.FadeTo(0, 500), imgBackgroundImage2.FadeTo(1, 500));
                // The memory cache is cleared after each fade so earlier slideshow photos are not
                // kept in memory.
                await FFImageLoading.ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.Memory);
            }
            else
            {
                imgBackgroundImage1.Source = AppSettingsService.GetNextPhotoForSlideshow();
                await Task.WhenAll(imgBackgroundImage2.FadeTo(0, 500), imgBackgroundImage1.FadeTo(1, 500));
                await FFImageLoading.ImageService.Instance.InvalidateCacheAsync(FFImageLoading.Cache.CacheType.Memory);
            }
        }
        #endregion

        #region Lifecycle
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // An open pop-up is found among the root layout's children by a ClassId equal to the
            // DisplayPopUp type name and removed, and DisplayPopUp's results are then set to their
            // defaults.
            if (DisplayPopUp.PopUpIsOpen)
            {
                var stackChildren = ((AbsoluteLayout)Content).Children;
                var stackPopUp = stackChildren
                .Where(w => w.ClassId == typeof(DisplayPopUp).Name).FirstOrDefault();

                if (stackPopUp != null)
                {
                    stackChildren.Remove(stackPopUp);
                }

                DisplayPopUp.SetDefaultResultsFrorAllTCS();
            }

            // In the non-full app the notification switch is turned off whenever the page is left.
            if (!AppSettings.FullApp)
            {
                if (scSendNotifications.IsOn == true)
                {
                    scSendNotifications.IsOn = false;
                }
            }

            // Stops slide changes while the page is hidden; OnAppearing starts a fresh timer.
            slideshowTimer?.Stop();

        }

        protected override async void OnAppearing()
        {
            // Not awaited, so the first crossfade runs alongside the rest of the setup.
            LoadNextBackground();
            base.OnAppearing();
            _betweenConstructorAndOnAppearing = false;

            // A notification stored as JSON under this key is opened as a modal page, and the key
            // is then emptied so it opens only once; the empty default means nothing is pending.
            var result = Preferences.Get("IncomingNotification", "");
            if (!string.IsNullOrWhiteSpace(result))
            {
                NotificationDetailsModel model = Newtonsoft.Json.JsonConvert.DeserializeObject<NotificationDetailsModel>(result);
                await Application.Current.MainPage.Navigation.
                    PushModalAsync(new NavigationPage(new NotificationDetailsPage(model, null, false, true)), true);
                Preferences.Set("IncomingNotification", "");
            }

            _pageLoad = true;

            // Three separate AppSettingsModel instances are created, one for the page and one each
            // for the overlay and the pop-up stack.
            BindingContext = new AppSettingsModel();
            PurchaseOverlayContentView.BindingContext = new AppSettingsModel();
            popStackLayout.BindingContext = new AppSettingsModel();


            scSendNotifications.IsOn = AppSettings.SendNotifications;
            UpdateMainPageLabels();
            GetFirstTimeUseInfo();
            StartSlideshowIfEnabled();

            PopulateHamburgerMenu();

            // The past-due check runs once per request because the flag is cleared right after the
            // check.
            if (AppSettings.CheckForPastDueNotificationsOnMainPageLoad)
            {
                CheckForPastDueNotifications();
                AppSettings.CheckForPastDueNotificationsOnMainPageLoad = false;
            }

            if (Device.RuntimePlatform == Device.iOS)
            {
                if (AppSettings.FirstTimeUseQuestionsAnswered)
                {
                    // Shows the iOS error label while permission is missing; the label is
                    // refreshed on every appearance.
                    if (!DependencyService.Get<INotificationHelper>().IOSNotificationPermissionsIsGrantedDependency())
                    {
                        lblIOSNotificationError.IsVisible = true;
                    }
                    else
                    {
                        lblIOSNotificationError.IsVisible = false;
                    }
                }
            }

            // The add-widget button is shown only while no widget is in use.
            if (DependencyService.Get<IUpdateWidget>().WidgetIsInUse())
            {
                btnAddWidgetToHomeScreen.IsVisible = false;
            }
            else
            {
                btnAddWidgetToHomeScreen.IsVisible = true;
            }

            _pageLoad = false;
        }

        /// <summary>
        /// Builds the "Pages" group with three fixed items, plus planning resources and news with
        /// trivia when their settings allow, giving 3 to 6 items. It also builds the "Extras" group
        /// with five items, plus an add-widget item on Android.
        /// </summary>
        private void PopulateHamburgerMenu()
        {
            var miscItems = new HamburgerMenuItemListModel();

            if (AppSettings.ShowPlanningResourcesForCurrentApp)
            {
                miscItems.Add(new HamburgerMenuItem()
                {
                    MenuItemIcon = (FontImageSource)Application.Current.Resources["PlanningResourcesIcon"],
                    HambergerMenuID = HambergerMenuEnum.PlanningResources,
                    MenuItemText = HambergerMenuEnum.PlanningResources.GetDescription(),
                    MenuAction = OpenNotificationListPage
                });
            }

            miscItems.Add(new HamburgerMenuItem()
            {
                MenuItemIcon = (FontImageSource)Application.Current.Resources["PackingListIcon"],
                HambergerMenuID = HambergerMenuEnum.PackingList,
                MenuItemText = HambergerMenuEnum.PackingList.GetDescription(),
                MenuAction = OpenPackingListPage
            });

            miscItems.Add(new HamburgerMenuItem()
            {
                MenuItemIcon = (FontImageSource)Application.Current.Resources["ImageIcon"],
                HambergerMenuID = HambergerMenuEnum.SelectPhotos,
                MenuItemText = HambergerMenuEnum.SelectPhotos.GetDescription(),
                MenuAction = OpenImageLayoutPage
            });

            // News and trivia share this flag, and the news item always lands in group 0, which
            // CheckForNewBlogPosts depends on.
            if (AppSettings.ShowCyteraNewsForCurrentApp)
            {
                miscItems.Add(new HamburgerMenuItem()
                {
                    MenuItemIcon = (FontImageSource)Application.Current.Resources["RssIcon"],
                    HambergerMenuID = HambergerMenuEnum.CyteraNews,
                    MenuItemText = HambergerMenuEnum.CyteraNews.GetDescription(),
                    MenuAction = OpenBlogRssFeedPage
                });

                miscItems.Add(new HamburgerMenuItem()
                {
                    MenuItemIcon = (FontImageSource)Application.Current.Resources["HeadQuestion"],
                    HambergerMenuID = HambergerMenuEnum.Trivia,
                    MenuItemText = HambergerMenuEnum.Trivia.GetDescription(),
                    MenuAction = OpenTriviaPage
                });
            }

            miscItems.Add(new HamburgerMenuItem()
            {
                MenuItemIcon = (FontImageSource)Application.Current.Resources["SlideshowIcon"],
                HambergerMenuID = HambergerMenuEnum.FullScreenSlideshow,
                MenuItemText = HambergerMenuEnum.FullScreenSlideshow.GetDescription(),
                MenuAction = OpenFullScreenSlideshowPage
            });

            miscItems.Heading = "Pages";

            var extraItems = new HamburgerMenuItemListModel()
            {
                new HamburgerMenuItem()
                {
                    MenuItemIcon = (FontImageSource)Application.Current.Resources["SettingsIcon"],
                    HambergerMenuID = HambergerMenuEnum.Settings,
                    MenuItemText = HambergerMenuEnum.Settings.GetDescription(),
                    MenuAction = OpenSettingsPage
                },
                new HamburgerMenuItem()
                {
                      MenuItemIcon = (FontImageSource)Application.Current.Resources["ShareIcon"],
                      HambergerMenuID = HambergerMenuEnum.Share,
                      MenuItemText = HambergerMenuEnum.Share.GetDescription(),
                      MenuAction = Share_Clicked
                },
                new HamburgerMenuItem()
                {
                    MenuItemIcon = (FontImageSource)Application.Current.Resources["EmailIcon"],
                    HambergerMenuID = HambergerMenuEnum.AppHelp,
                    MenuItemText = HambergerMenuEnum.AppHelp.GetDescription(),
                    MenuAction = AppHelp
                },
                new HamburgerMenuItem()
                {
                    MenuItemIcon = (FontImageSource)Application.Current.Resources["EmailIcon"],
                    HambergerMenuID = HambergerMenuEnum.AskAQuestion,
                    MenuItemText = HambergerMenuEnum.AskAQuestion.GetDescription(),
                    MenuAction = AskAQuestion
                },
                new HamburgerMenuItem()
                {
                    MenuItemIcon = (FontImageSource)Application.Current.Resources["EmailIcon"],
                    HambergerMenuID = HambergerMenuEnum.EmailDeveloper,
                    MenuItemText = HambergerMenuEnum.EmailDeveloper.GetDescription(),
                    MenuAction = ContactMe
                }
            };

            extraItems.Heading = "Extras";

            if (Device.RuntimePlatform == Device.Android)
            {
                extraItems.Add(new HamburgerMenuItem()
                {
                    MenuItemIcon = (FontImageSource)Application.Current.Resources["AddWidgetIcon"],
                    HambergerMenuID = HambergerMenuEnum.AddWidgetToHomeScreen,
                    MenuItemText = HambergerMenuEnum.AddWidgetToHomeScreen.GetDescription(),
                    MenuAction = AddWidgetToHomeScreen
                });
            }

            // The list is replaced as a whole and bound before the badges are set, because
            // SetNewAndCountBadgesForMenu walks this list.
            HamburgerMenuItems = new List<HamburgerMenuItemListModel>
            {
                miscItems,
                extraItems
            };

            HamburgerMenuListView.ItemsSource = HamburgerMenuItems;
            SetNewAndCountBadgesForMenu();

            // Refreshed on every appearance because the whole menu is rebuilt.
            lblVersion.Text = "Version:" + VersionTracking.CurrentVersion;
        }
        /// <summary>
        /// Event-handler overload that forwards to the parameterless version below.
        /// </summary>
        void ShowPermissionErrorPopUp(object sender, EventArgs e)
        {
            ShowPermissionErrorPopUp();
        }

        /// <summary>
        /// When permission is granted it only hides the label. Otherwise it shows the label and
        /// asks the user, and choosing the first button requests permission.
        /// </summary>
        public async void ShowPermissionErrorPopUp()
        {
            if (DependencyService.Get<INotificationHelper>().IOSNotificationPermissionsIsGrantedDependency())
            {
                lblIOSNotificationError.IsVisible = false;
            }
            else
            {
                var iosNotificationDependency = DependencyService.Get<INotificationHelper>();
                lblIOSNotificationError.IsVisible = true;

                if (await DisplayPopUp.GeneralOkCancel(Content as AbsoluteLayout,
                    "Required!",
                    $"{AppSettings.CurrentAppNameText} needs permission to send you notifications in " +
                    "order to function correctly. In the Settings screen please select Notifications and select " +
                    $"\"Allow Notifications\".",
                    "Continue To Settings Screen",
                    "Continue Blocking Notifications",
                    StackOrientation.Vertical))
                {
                    iosNotificationDependency.GetNotificationPermissionsDependency();
                }

                // Checks again whichever button was chosen; if permission is now granted,
                // notifications are reset and the label is hidden.
                if (iosNotificationDependency.IOSNotificationPermissionsIsGrantedDependency())
                {
                    iosNotificationDependency.ResetNotificationsDependency();
                    lblIOSNotificationError.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Any existing timer is stopped and dropped first, so only one timer drives the slideshow.
        /// The new timer reads the current interval setting, so an interval of 5 makes
        /// LoadNextBackground run every 5 minutes.
        /// </summary>
        public void StartSlideshowIfEnabled()
        {
            if (slideshowTimer != null)
            {
                slideshowTimer?.Stop();
                slideshowTimer = null;
            }
            if (slideshowTimer == null)
            {
                slideshowTimer = new StoppableTimerService(TimeSpan.FromMinutes(AppSettings.SelectedSlideshowIntervalMinuteValue),
                   () => LoadNextBackground());
                slideshowTimer.Start();
            }
            else
            {
                slideshowTimer.Start();
            }
        }

        /// <summary>
        /// Each item's badge becomes "New" or empty. The hamburger button's badge is written once
        /// per group, so after the loop it holds the result for the last group. The blog check is
        /// started first, but its update arrives later on the main thread.
        /// </summary>
        public void SetNewAndCountBadgesForMenu()
        {
            CheckForNewBlogPosts();

            foreach (var itemGrp in HamburgerMenuItems)
            {
                foreach (var i in itemGrp)
                {
                    i.MenuItemBadgeText = i.IsMenuItemNew() ? "New" : "";
                }

                if (itemGrp.Any(a => a.IsMenuItemNew()))
                {
                    HamburgerButtonBadge.BadgeText = "New";
                }
                else
                {
                    HamburgerButtonBadge.BadgeText = "";
                }
            }
        }

        /// <summary>
        /// Uses a one-shot 10 ms timer to start a background fetch of new posts. The count stays
        /// empty when the result is null or has no posts, and 3 posts give "3".
        /// </summary>
        public void CheckForNewBlogPosts()
        {
            if (AppSettings.ShowCyteraNewsForCurrentApp)
            {
                Device.StartTimer(TimeSpan.FromMilliseconds(10), () =>
                {
                    Task.Factory.StartNew(async () =>
                    {
                        var newCountString = string.Empty;
                        var posts = await RssService.GetNewPosts();

                        if (posts != null)
                        {
                            int newPosts = posts.Count();
                            if (newPosts > 0)
                            {
                                newCountString = newPosts.ToString();
                            }
                        }

                        // Badge updates must run on the main thread. The hamburger badge keeps
                        // "New" if it already shows it; otherwise it shows the post count.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (HamburgerButtonBadge.BadgeText != "New")
                            {
                                HamburgerButtonBadge.BadgeText = newCountString;
                            }

                            CyteraNewsBadge.BadgeText = newCountString;
                            // Assumes the news item is in the first group. It is added only when
                            // ShowCyteraNewsForCurrentApp is true, which is the same condition
                            // that guards this method.
                            HamburgerMenuItems[0].Where(w => w.HambergerMenuID == HambergerMenuEnum.CyteraNews).First().MenuItemBadgeText = newCountString;
                        });
                    });
                    return false; // True = Repeat again, False = Stop the timer
                });
            }
        }
        #endregion

        #region Main Page
        public void UpdateMainPageLabels()
        {
            // Shows the days-left value from settings as plain text.
            lblDaysToGo.Text = AppSettings.DaysLeft.ToString();
        }

        /// <summary>
        /// The delay is the time left until the next midnight, so at 21:30 it is 2 h 30 min. When
        /// the timer fires, the label is updated on the main thread and a new timer is scheduled
        /// for the following midnight; returning false stops the old timer from repeating with its
        /// stale interval.
        /// </summary>
        public void UpdateUIAtMidnight()
        {
            Device.StartTimer(DateTime.Today.AddDays(1) - DateTime.Now, () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    UpdateMainPageLabels();
                });

                UpdateUIAtMidnight();

                return false;
            });
        }

        /// <summary>
        /// Leaving the start date picker refreshes the day count and checks whether the new date
        /// makes any notifications past due.
        /// </summary>
        private void StartDatePicker_Unfocused(object sender, FocusEventArgs e)
        {
            UpdateMainPageLabels();
            CheckForPastDueNotifications();
        }

        private void PopDatePicker_Unfocused(object sender, FocusEventArgs e)
        {
            // Records that a pop date was picked before the label is refreshed.
            popDateSelected = true;
            UpdateMainPageLabels();
        }

        private void PopDatePicker_Focused(object sender, FocusEventArgs e)
        {
            // The minimum is set to now each time the picker gains focus, so past dates cannot be
            // picked.
            popDatePicker.MinimumDate = DateTime.Now;
        }

        private void StartDatePicker_Focused(object sender, FocusEventArgs e)
        {
            // Set when the picker gains focus, so the minimum is always the current time.
            StartDatePicker.MinimumDate = DateTime.Now;
        }
        #endregion

        #region Tab Click Functions
        /// <summary>
        /// Shows a pop-up only when the service reports past-due notifications; accepting it opens
        /// the details tabbed page with 2 as its first argument.
        /// </summary>
        public async void CheckForPastDueNotifications()
        {
            if (NotificationAppService.CheckForPastDueNotifications())
            {
                if (await DisplayPopUp.GeneralOk(Content as AbsoluteLayout, 
                    "Sent Notifications", 
                    "Due to your trip date there are notifications that will not be sent to you.", 
                    "Go to notifications now"))
                {
                    await Navigation.PushAsync(new DetailsListTabbedPage(2, false));
                }
            }
        }

        public void OpenStartDatePicker(object sender, EventArgs e)
        {
            // Focusing opens the picker; leaving it afterwards runs StartDatePicker_Unfocused.
            StartDatePicker.Focus();
        }
        #endregion

        #region Message Click Methods
        private async void OpenImageLayoutPage()
        {
            // Opened from the menu's select-photos item with an empty string argument.
            await Navigation.PushAsync(new PhotoGridPage(""));
        }

        private async void OpenFullScreenSlideshowPage()
        {
            await Navigation.PushAsync(new FullScreenSlideshowPage());
        }

        private async void OpenTriviaPage()
        {
            // The trivia badge is hidden through a stored setting before navigating.
            AppSettings.HideTriviaNewBadge = true;
            TriviaNewBadge.IsVisible = false;
            await Navigation.PushAsync(new CyteraTrivia.MainPage(AppSettings.FullApp));
        }

        private async void OpenBlogRssFeedPage()
        {
            await Navigation.PushAsync(new BlogRssFeedPage(""));
        }

        private async void OpenSettingsPage()
        {
            await Navigation.PushAsync(new SettingsPage());
        }

        private async void OpenNotificationListPage()
        {
            // Opened from the planning resources menu item with null as its first argument.
            await Navigation.PushAsync(new DetailsListTabbedPage(null, false));
        }
        #endregion
    }
}
