using Microsoft.AppCenter.Analytics;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace AlraFen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailsListTabbedPage : Xamarin.Forms.TabbedPage
    {
        /// <summary>
        /// Read only in OnAppearing, which runs on every appearance, so the insertions can repeat
        /// while this stays true.
        /// </summary>
        private bool _cameFromNotification;
        
		public DetailsListTabbedPage(int? selectedTab = null, bool cameFromNotification = false)
		{
            // Set before the tabs are added so Android shows the tab bar at the bottom.
            On<Xamarin.Forms.PlatformConfiguration.Android>().SetToolbarPlacement(Xamarin.Forms.PlatformConfiguration.AndroidSpecific.ToolbarPlacement.Bottom);
			InitializeComponent();

            _cameFromNotification = cameFromNotification;

			// The order of these adds fixes the tab indexes that selectedTab refers to, from 0 to
			// 2.
			Children.Add(new PlanningResourcesListPage());
            Children.Add(new ImportantDatesListPage());
            Children.Add(new PastNotificationsListPage());

            // Set selected tab.
            if (selectedTab.HasValue)
                CurrentPage = Children[selectedTab.Value];
		}

        protected override void OnAppearing()
        {
            // If user initiates this detail page from a notification,
            // then insert a DetailsListTabbedPage and the MainPage beneath
            // the current page so that when the user navigates
            // back they'll get to MainPage from DetailsListTabbedPage.
            if (_cameFromNotification)
            {
                // The replacement page gets no notification flag, so its own OnAppearing inserts
                // nothing more; it opens on tab 1, the second child added below.
                Navigation.InsertPageBefore(new DetailsListTabbedPage(1), this);

                var rootPage = Navigation.NavigationStack.FirstOrDefault();
                if (rootPage != null)
                {
                    // The MainPageNew goes beneath the whole stack, so back navigation ends on it.
                    Navigation.InsertPageBefore(new MainPageNew(), Navigation.NavigationStack.First());
                }
                else
                {
                    // This should never happen; record it when it does.
                    var properties = new Dictionary<string, string> { { "_cameFromNotification", _cameFromNotification.ToString() } };
                    Analytics.TrackEvent("DetailsListTabbedPage NULL", properties);
                }

                _cameFromNotification = false;
            }
        }
    }
}
