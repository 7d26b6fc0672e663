/*
 * Shows the notification entries flagged as important dates, reloaded each time the page appears,
 * and opens a detail page for a tapped entry. OnAppearing filters and orders the list, and the tap
 * handler clears the selection before navigating so the same row can be tapped again.
 */
using AlraFen.CustomControls;
using AlraFen.Models;
using AlraFen.Services;
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace AlraFen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImportantDatesListPage : ContentPage
    {

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            var listOfVacationInfo = new List<NotificationDetailsModel>();

            listOfVacationInfo = NotificationAppService.GetNotificationDetails(null, true);

            // Keeps only entries that are both shown on the list and marked as important dates,
            // with the largest DaysBefore first.
            listOfVacationInfo = listOfVacationInfo.Where(n => n.ShowOnNotificationList == true && n.IsImportantDate == true)
                        .OrderByDescending(n => n.DaysBefore).ToList();

            MyListView.ItemsSource = listOfVacationInfo;

            // Setting opacity to zero first makes the header fade in again on every appearance,
            // not only the first.
            await headerLabel.FadeTo(0);
            await headerLabel.FadeTo(1, 2000, Easing.CubicOut);
        }


        public ImportantDatesListPage()
        {
            InitializeComponent();

            BindingContext = new AppSettingsModel();
        }

        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            var vacationItem = (NotificationDetailsModel)e.Item;

            //Deselect Item
            ((ListView)sender).SelectedItem = null;

            await Navigation.PushAsync(new NotificationDetailsPage(vacationItem, null, false, true));
        }

        void myBackButton_Clicked(object sender, EventArgs e)
        {
            // Navigation changes the UI, so it is queued on the main thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                OnBackButtonPressed();
                await Navigation.PopAsync();

            });
        }
    }
}
