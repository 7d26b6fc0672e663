/*
 * Shows three packing-list pages as tabs, with the tab bar at the bottom on Android. When it is
 * built with a non-blank notification name, an appearance that finds a navigation stack inserts a
 * MainPageNew beneath the stack's root page.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen.TabbedPagePackingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PackingListTabbedPage : TabbedPage
    {
        /// <summary>
        /// Cleared after the insertion, so MainPageNew is added at most once per instance.
        /// </summary>
        string RenderNotificationName = "";

        public PackingListTabbedPage(string renderNotificationName = "")
        {
            RenderNotificationName = renderNotificationName;

            Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage.SetToolbarPlacement(On<Xamarin.Forms.PlatformConfiguration.Android>(), Xamarin.Forms.PlatformConfiguration.AndroidSpecific.ToolbarPlacement.Bottom);
            InitializeComponent();

            // Tabs appear in the order of these Add calls.
            this.Children.Add(new EssentialsPackingListPage());
            this.Children.Add(new TravelPackingListPage());
            this.Children.Add(new ParksPackingListPage());
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            //Handle Xamarin View Renderer Notification
            if (!string.IsNullOrWhiteSpace(RenderNotificationName))
            {
                // With an empty stack nothing is inserted and the name is kept, so the check runs
                // again on the next appearance.
                if (Navigation.NavigationStack.FirstOrDefault() != null)
                {
                    Navigation.InsertPageBefore(new MainPageNew(), Navigation.NavigationStack.First());
                    RenderNotificationName = "";
                }
            }
        }
    }
}
