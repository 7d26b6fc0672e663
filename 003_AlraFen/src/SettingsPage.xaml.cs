/*
 * Code-behind for the settings screen. It drives theme colour selection, notification and tips
 * switches gated behind an in-app purchase overlay, store and contact links, widget setup, and a
 * set of debug panels unlocked by tapping the version label. The constructor sets _pageLoad while
 * the XAML and bindings are applied, so the Toggled handlers skip their side effects during
 * construction. The purchase overlay, the purchase service and the two notification switches feed
 * each other: turning a switch on in a non-full app opens the overlay, and the purchase or restore
 * result sets both switches back.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using Xamarin.Forms;
using AlraFen.Services;
using AlraFen.Models;
using Xamarin.Forms.Xaml;
using SettingsService = AlraFen.Services.SettingsService;
using System.Collections.Generic;
using AlraFen.TabbedPageEnvVariables;
using AlraFen.Enums;
using AlraFen.Interfaces;
using AlraFen.Notifications.DWorldNotifications.BlogNews;
using Xamarin.Essentials;
using Debug = System.Diagnostics.Debug;

namespace AlraFen
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SettingsPage : ContentPage
	{
		/// <summary>
		/// True only while the constructor runs. The toggle handlers check it so that switch values
		/// applied during initialisation do not open the purchase overlay or reset notifications.
		/// </summary>
		bool _pageLoad;

		/// <summary>
		/// Count of version-label taps in the current streak. It is reset to 0 after unlocking and
		/// to 1 after a gap that is too long.
		/// </summary>
		byte NumberOfTaps;

		/// <summary>
		/// Time of the previous counted tap. Null means no streak has started, and any tap then
		/// counts.
		/// </summary>
		DateTime? LastTap;

		/// <summary>
		/// Taps needed to reveal the debug panels. The check in VersionLabel_Tapped compares
		/// against this value minus one, because the final tap is not counted before the check.
		/// </summary>
		const int NumberOfTapsRequired = 6;

		/// <summary>
		/// Maximum gap in milliseconds between consecutive taps for the streak to continue.
		/// </summary>
		const int ToleranceInMs = 2000;


		public SettingsPage()
		{
			_pageLoad = true;

			InitializeComponent();

			// The page and the purchase overlay each get their own AppSettingsModel instance
			// rather than sharing one.
			BindingContext = new AppSettingsModel();

			PurchaseOverlayContentView.BindingContext = new AppSettingsModel();

			CreateColorOptionGrid();

			// Panel is™Visible
			DebugPanelFrameDiag.IsVisible = AppSettings.ShowDebugPanels;
			// Each debug panel starts visible or hidden according to the persisted setting. The
			// tap unlock in VersionLabel_Tapped can reveal them later.
			FeaturePanelFrameDiag.IsVisible = AppSettings.ShowDebugPanels;
			DebugPanelAllColors.IsVisible = AppSettings.ShowDebugPanels;
			DebugPanelFrameNotifications.IsVisible = AppSettings.ShowDebugPanels;

			SetIsOutOfUSATestModeButtonText(AppSettings.IsOutOfUSATestMode);

			_pageLoad = false;
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();

			// A pop-up still open when the page is left is removed from the root AbsoluteLayout.
			// Its pending results are then set to defaults, so awaiting callers are not left
			// waiting.
			if (DisplayPopUp.PopUpIsOpen)
			{
				View pu = ((AbsoluteLayout)this.Content).Children.Where(w => w.ClassId == typeof(DisplayPopUp).Name).FirstOrDefault();

				if (pu != null)
				{
					((AbsoluteLayout)this.Content).Children.Remove(pu);
				}

				DisplayPopUp.SetDefaultResultsFrorAllTCS();
			}

			// In a non-full app the paid switches are never left on when the page is left, for
			// example after the purchase overlay was dismissed by navigation.
			if (!AppSettings.FullApp)
			{
				if (scSendNotifications.IsToggled)
				{
					scSendNotifications.IsToggled = false;
				}

				if (scSendVacationTips.IsToggled)
				{
					scSendVacationTips.IsToggled = false;
				}
			}
		}
		
		void ErrorButton_Click(object sender, EventArgs e)
		{
			Navigation.PushAsync(new ErrorPage());
		}

		void LogsButton_Click(object sender, EventArgs e)
		{
			Navigation.PushAsync(new LogsPage());
		}

		void EnvVariablesPage_Click(object sender, EventArgs e)
		{
			Navigation.PushAsync(new EnvVariablesTabbedPage());
		}

		void CheckNotificationNowButton_Click(object sender, EventArgs e)
		{
			// Returns a due reminder and also passes out a blog post notification. Either, both or
			// neither may be sent.
			var notification = NotificationAppService.CheckForNotificationsNow(out BlogPostNotificationModel blogPostNotification);
			
			if (notification != null)
			{
				DependencyService.Get<INotificationHelper>().DebugBuildAndSendNotificationDependency(notification.NameId);
			}

			if (blogPostNotification != null)
			{
				DependencyService.Get<INotificationHelper>().BuildAndSendNotificationDependency(blogPostNotification);
			}
		}

		async void SendDebugNotificationNowButton_Click(object sender, EventArgs e)
		{
			List<NotificationDetailsModel> notificationDetailsList = new List<NotificationDetailsModel>();

			notificationDetailsList = NotificationAppService.GetNotificationDetails(null, false);			

			// The sheet lists reminder titles ordered by NameId. The result is the chosen button
			// text, which is mapped back to a NameId below.
			var pickAction = await DisplayActionSheet("Choose Reminder", "Cancel", default, notificationDetailsList.OrderBy(n => n.NameId).Select(n => n.MessageTitle).ToArray());

			string selectedReminder = pickAction;

			if (selectedReminder != "Cancel")
			{
				// Titles are matched by text, so with duplicate titles the first match wins. If
				// nothing matches, nameId is null.
				string nameId = notificationDetailsList.Where(w => w.MessageTitle == selectedReminder).Select(n => n.NameId).FirstOrDefault();

				DependencyService.Get<INotificationHelper>().DebugBuildAndSendNotificationDependency(nameId);
				// The reminder is marked as not delivered, so it can fire again in later testing.
				NotificationAppService.SetNotificationDelivered(nameId, false);
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

		}
		
		void VersionLabel_Tapped(object sender, EventArgs e)
		{
			// Example: taps 1 to 5, each within 2000 ms of the last, raise NumberOfTaps to 5. The
			// sixth tap then unlocks the panels. A gap of 2000 ms or more at any point falls
			// through to the final branch and restarts the count at 1.
			if (NumberOfTaps == NumberOfTapsRequired - 1 &&
				(!LastTap.HasValue ||
				(DateTime.Now - LastTap.Value).TotalMilliseconds < ToleranceInMs))
			{
				DebugPanelFrameDiag.IsVisible = true;
				FeaturePanelFrameDiag.IsVisible = true;
				DebugPanelAllColors.IsVisible = true;
				DebugPanelFrameNotifications.IsVisible = true;

				WaitThenScroll();

				// Turning the switch on as well as showing the panels lets the visibility carry
				// beyond this page instance.
				switchShowDebugPanels.IsToggled = true;

				NumberOfTaps = 0;
				LastTap = null;
			}
			else if (!LastTap.HasValue ||
				(DateTime.Now - LastTap.Value).TotalMilliseconds < ToleranceInMs)
			{
				NumberOfTaps++;
				LastTap = DateTime.Now;
			}
			else
			{
				NumberOfTaps = 1;
				LastTap = DateTime.Now;
			}
		}

		async void WaitThenScroll()
		{
			// A short delay gives the newly visible panel time to be laid out before scrolling to
			// it.
			await Task.Delay(10);
			await svPageScrollView.ScrollToAsync(DebugPanelFrameDiag, ScrollToPosition.End, true);
		}

		public void Help_Tapped(object sender, EventArgs e)
		{
			// The button's CommandParameter is the key used to look up help text. If nothing is
			// found, no alert is shown.
			HelpDetailsModel hdm = HelpModel.GetHelpDetails(((ImageButton)sender).CommandParameter.ToString());

			if (hdm != null)
			{
				DisplayAlert(hdm.Title, hdm.Message, hdm.Cancel);
			}
		}

		async void ContactDeveloper_Clicked(object sender, EventArgs e)
		{
			await EmailService.SendContactDeveloperEmail();
		}

		void CheckPlayStoreForUpdate_Clicked(object sender, EventArgs e)
		{
			// On Android the listing depends on the app variant. A variant that is not listed here
			// does nothing.
			if (Device.RuntimePlatform == Device.Android)
			{
				try
				{
					switch (AppSettings.CurrentAppNameEnum)
					{
						case AppNameEnum.CountdownToTheMouse:
							Launcher.TryOpenAsync(new Uri("https://play.google.com/store/apps/details?id=com.example.AlraFen"));
							break;

						case AppNameEnum.CountdownToTheBeach:
							Launcher.TryOpenAsync(new Uri("https://play.google.com/store/apps/details?id=com.example.BeachCountdown"));
							break;

						case AppNameEnum.CountdownToTheMouseKids:
							DisplayAlert("Coming Soon", "This app is still in very early stages of beta testing. This feature will become available once the app has a store listing within google play", "OK");
							break;

						case AppNameEnum.UniversalStudiosCountdown:
							Launcher.TryOpenAsync(new Uri("https://play.google.com/store/apps/details?id=com.example.UniversalCountdown"));
							break;

					}
				}
				catch (Exception)
				{
					DisplayAlert("", "Sorry, but this device won't let us check for an update programmatically. Please check the Google Play Store to see if there is an update available.", "OK");
				}
			}
			else
			{
				// Every non-Android build opens the same single store listing, whatever the app
				// variant.
				try
				{
					Launcher.OpenAsync(new Uri("https://apps.apple.com/us/app/countdown-to-the-mouse/id1494248558"));
				}
				catch (Exception)
				{
					DisplayAlert("", "Sorry, but this device won't let us check for an update programmatically. Please check the App Store to see if there is an update available.", "OK");
				}
			}
		}

		void ResetFirstTimeUser_Clicked(object sender, EventArgs e)
		{
			AppSettings.FirstTimeUseQuestionsAnswered = false;
		}

		public void CreateColorOptionGrid()
		{
			// Read once, so only the colour saved before the page opened gets the selected margin
			// of 3.
			string selectedColorHexString = AppSettings.AppliedThemeCardHexNumber;

			// The grid has five auto-sized columns, and rows are added as colours fill them.
			for (int i = 0; i < 5; i++)
			{
				colorOptionsGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
			}

			colorOptionsGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });


			int row = 0;
			int column = 0;

			List<string> colors = new List<string>()
			{
				"#b71c1c",
				"#d50000",
				"#e91e63",
				"#e93e77",
				"#ff69b4",
				"#ff80ab",
				"#ff6f00",
				"#fb8c00",
				"#fdd835",
				"#ffeb3b",
				
				"#2e7d32",
				"#7cb342",
				"#66bb6a",
				"#00c853",
				"#1de9b6",
				
				"#0000ff",
				"#1565c0",
				"#2196f3",
				"#90caf9",
				"#b2ebf2",
				
				"#2790b0",
				"#a7d0d8",
				"#00e5ff",
				"#00b8d4",

				"#781fa2",
				"#9c27b0",
				"#7e57c2",
				"#ba68c8",
				"#b388ff",
				"#e1bee7",
				
				"#78909c",
				"#9e9e9e",
				"#a1887f",
			};

			// Each colour becomes an inner coloured frame inside a styled outer frame. Example
			// with 33 colours: a new row is added after every fifth, six times in total, giving 7
			// rows, and the last three colours sit in row 6, columns 0 to 2.
			foreach(string hexCode in colors)
			{
				Frame insideFrame = new Frame()
				{
					Padding = 0,
					BackgroundColor = Color.FromHex(hexCode),
					CornerRadius = 20,
					Margin = selectedColorHexString == hexCode ? 3 : 0
				};


				Frame frame = new Frame()
				{
					Margin = 10,
					Content = insideFrame,
					Padding = 0,
					Style = (Style)Application.Current.Resources["ThemeColorButtonFrameStyle"]
				};

				var tapGestureRecognizer = new TapGestureRecognizer();
				// The loop variable is captured per iteration, so each tap passes its own hex
				// code.
				tapGestureRecognizer.Tapped += (s, e) =>
				{
					ColorTapped(s, e, hexCode);
				};

				insideFrame.GestureRecognizers.Add(tapGestureRecognizer);

				colorOptionsGrid.Children.Add(frame, column, row);

				if (column == 4)
				{
					column = 0;
					row++;

					colorOptionsGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
				}
				else
				{
					column++;
				}
			}
		}

		/// <summary>
		/// The sender is the tapped inner frame, because the recognizer is attached to it and not
		/// to the outer frame.
		/// </summary>
		public void ColorTapped(object sender, EventArgs args, string hexCode)
		{
			// Margins are cleared on every inner frame first, so only the tapped swatch shows the
			// selected inset.
			foreach (var child in colorOptionsGrid.Children)
			{
				((Frame)child).Content.Margin = new Thickness(0);
			}

			((Frame)sender).Margin = 3;

			AppSettings.AppliedThemeCardHexNumber = hexCode.TrimStart('#');
			lblCurrentColor.Text = AppSettings.AppliedThemeCardHexNumber;

			// Overwriting these application resources lets any view that uses them as dynamic
			// resources pick up the new colour without rebuilding.
			Application.Current.Resources["SelectedAppThemeColor"] = AppSettings.AppliedThemeCardHexNumber;
			Application.Current.Resources["SelectedAppThemeColorOp80"] = AppSettings.AppliedThemeCardHexNumber.Replace("#", "#CC");
			Application.Current.Resources["SelectedAppThemeColorOp60"] = AppSettings.AppliedThemeCardHexNumber.Replace("#", "#99");
			Application.Current.Resources["SelectedAppThemeColorOp20"] = AppSettings.AppliedThemeCardHexNumber.Replace("#", "#33");
			Application.Current.Resources["SyncPrimaryColor"] = AppSettings.AppliedThemeCardHexNumber;

			DisplayPopUp.TimedMessage((AbsoluteLayout)this.Content, AppSettings.AppliedThemeCardHexNumber, "Color Applied!");
		}

		/// <summary>
		/// Each channel from 0 to 1 is scaled to 0 to 255 and truncated. For example, R = 1, G =
		/// 0.5, B = 0 gives "#FF7F00".
		/// </summary>
		public string GetHexString(Color color)
		{
			int r = (int)(color.R * 255),
				g = (int)(color.G * 255),
				b = (int)(color.B * 255);
			return string.Format("#{0:X2}{1:X2}{2:X2}", r, g, b);
		}

		private void TermsofUseandPrivacyPolicy_Tapped(object sender, EventArgs e)
		{
			// The URL comes from the tap gesture's CommandParameter, set in XAML.
			Launcher.OpenAsync(new Uri(((TappedEventArgs)e).Parameter.ToString()));
		}
		
		void ScCyteraHotel_Toggled(object sender, ToggledEventArgs e)
		{
			if (!_pageLoad)
				ForceResetAndCheckForPastDueNotifications();
		}
		
		/// <summary>
		/// The widget is refreshed and notifications are rescheduled before checking for past-due
		/// ones. If the user accepts, the details list opens on tab index 2.
		/// </summary>
		public async void ForceResetAndCheckForPastDueNotifications()
		{
			DependencyService.Get<IUpdateWidget>().UpdateDaysLeft();

			DependencyService.Get<INotificationHelper>().ResetNotificationsDependency();

			bool passedDueNotifications = NotificationAppService.GetPastNotifications();

			if (passedDueNotifications)
			{
				var response = await DisplayAlert("Passed Due Notifications", "Looks like there were some notifications that are passed due", "Show Me Please", "Ignore Passed Due Notifications");

				if (response)
				{
					await Navigation.PushAsync(new DetailsListTabbedPage(2, false));
				}
			}
		}
		
		async void AddWidgetToHomeScreen_Click(object sender, EventArgs e)
		{
			// The chosen label, or the cancel text, is passed unchanged to the platform widget
			// helper, which decides what to do with it.
			var widgetType = await DisplayActionSheet("Widget Selector", "Cancel", default, "Horizontal Widget (fixed small)", "Vertical Widget (resizable)");

			DependencyService.Get<IUpdateWidget>().AddWidgetToHomeScreen(widgetType);
		}

		async void TryAddWidgetToHomeScreen_Click(object sender, EventArgs e)
		{
			var widgetType = await DisplayActionSheet("Widget Selector", "Cancel", default, "Horizontal Widget (fixed small)", "Vertical Widget (resizable)");

			try
			{
				DependencyService.Get<IUpdateWidget>().AddWidgetToHomeScreen(widgetType);
			}
			catch (Exception error)
			{
				// The failure is stored under the "error" setting key instead of being shown to
				// the user.
				SettingsService.SetStringProperty("error", "::::::::: OnStartCommand ::::::::::...." + error.ToString());
			}
		}

		void DebugNotificationsListPage_Clicked(object sender, EventArgs e)
		{
			Navigation.PushAsync(new DebugNotificationsListPage());
		}

		/// <summary>
		/// This runs on every property change of the photos switch, not only on toggling. When the
		/// switch is off, selected images from the user photo folder are dropped.
		/// </summary>
		private void Switch_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (!switchEnableUserDevicePhotos.IsToggled)
			{
				AppSettings.SelectedImages = AppSettings.SelectedImages
												.Where(s => !s.Contains("UDCUserPhotos"))
												.ToList();
			}
		}

		async void ShowPurchasePopUp()
		{
			PurchaseService ps = new PurchaseService();

			await ps.GetProductDetails();

			// The overlay is set fully transparent before being made visible, so the 300 ms
			// fade-in starts from zero instead of flashing.
			await PurchaseOverlayLayout.FadeTo(0, 0);
			PurchaseOverlayLayout.IsVisible = true;
			await PurchaseOverlayLayout.FadeTo(1, 300);
		}

		async void BtnPurchase_Clicked(object sender, EventArgs e)
		{
			// Only the Alrafen asks for confirmation, and any other app goes straight to
			// the purchase.
			bool isSureBox = true;

			if (AppSettings.IsAlraFen)
			{
				isSureBox = await DisplayAlert("Cytera World Only", "You are about to purchase an app that only applies to Cytera World (Orlando, Florida). Please do not purchase this app for Disneyland (California), as the app does not apply to or include any content for it.", "Continue", "Cancel Purchase");
			}

			PurchaseResultsModel purchaseResults = new PurchaseResultsModel();

			if (isSureBox)
			{
				PurchaseService ps = new PurchaseService();

				// The activity indicator is handed to the purchase service so it can show progress
				// during the store flow.
				purchaseResults = await ps.PurchaseApplication(activityIndicator, "Settings Page");
			}
			else
			{
				purchaseResults.Purchased = false;
				purchaseResults.ResponseDialogMessage = "Purchase Canceled!";
			}

			await PurchaseOverlayLayout.FadeTo(0, 300);
			PurchaseOverlayLayout.IsVisible = false;

			// Changing IsToggled here raises the Toggled handlers below, which rerun the iOS
			// notification reset for the new state.
			if (purchaseResults.Purchased)
			{
				scSendNotifications.IsToggled = true;
				scSendVacationTips.IsToggled = true;
			}
			else
			{
				scSendNotifications.IsToggled = false;
				scSendVacationTips.IsToggled = false;
			}

			await DisplayAlert(purchaseResults.ResponseDialogTitle, purchaseResults.ResponseDialogMessage, "OK");
		}

		async void BtnNoThankYou_Clicked(object sender, EventArgs e)
		{
			await PurchaseOverlayLayout.FadeTo(0, 300);
			PurchaseOverlayLayout.IsVisible = false;

			scSendNotifications.IsToggled = false;
			scSendVacationTips.IsToggled = false;
		}

		void ScSendNotifications_Toggled(object sender, ToggledEventArgs e)
		{
			// Either switch turned on in a non-full app opens the purchase overlay. The result of
			// the purchase decides the final state of both switches.
			if (_pageLoad == false)
			{
				if (!AppSettings.FullApp && scSendNotifications.IsToggled)
				{
					ShowPurchasePopUp();
				}

				DisableOrResetNotificationsIfIOS();
			}
		}

		void ScSendVacationTips_Toggled(object sender, ToggledEventArgs e)
		{
			if (_pageLoad == false)
			{
				if (!AppSettings.FullApp && scSendVacationTips.IsToggled)
				{
					ShowPurchasePopUp();
				}

				DisableOrResetNotificationsIfIOS();
			}
		}

		private void DisableOrResetNotificationsIfIOS()
		{
			if (Device.RuntimePlatform == Device.iOS)
			{
				// Only scSendNotifications decides between clearing and rescheduling, even when
				// the change came from the vacation tips switch.
				if (!scSendNotifications.IsToggled)
				{
					DependencyService.Get<INotificationHelper>().IOSRemoveAllPendingNotificationRequestsDependency();
				}
				else
				{
					DependencyService.Get<INotificationHelper>().ResetNotificationsDependency();
				}
			}
		}
		
		void ShowIncludedWithPremium(object sender, EventArgs e)
		{
			Navigation.PushAsync(new PremiumDescriptionPage());
		}
		
		async void CheckForPreviousPurchase(object sender, EventArgs e)
		{
			PurchaseService ps = new PurchaseService();

			bool wasPreviousPurchaseFound = await ps.WasItemPurchased();

			// The overlay is hidden only when a purchase is found. When none is found, the
			// switches are turned off and the overlay stays up.
			if (wasPreviousPurchaseFound)
			{ 
				await PurchaseOverlayLayout.FadeTo(0, 300);
				PurchaseOverlayLayout.IsVisible = false;

				scSendNotifications.IsToggled = true;
				scSendVacationTips.IsToggled = true;

				await DisplayAlert("Confirmed!", "Your purchase has been reinstated.", "OK");
			}
			else
			{
				scSendNotifications.IsToggled = false;
				scSendVacationTips.IsToggled = false;

				var response = await DisplayAlert("Purchase Not Found!", "We could not find your previous purchase would you like to contact the developer?", "Contact Developer", "No Thank You");
				if (response)
				{
					await EmailService.SendContactDeveloperEmail();
				}
			}
		}
	}
}
