/*
 * Shows past notifications newest first, limited to those delivered on or before today's date. The
 * header fades in each time the page appears. Tapping a row opens that notification's details
 * page, and the back button pops this page on the main thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlraFen.Models;
using AlraFen.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen
{ 

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PastNotificationsListPage : ContentPage
    {
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            List<NotificationDetailsModel> model = new List<NotificationDetailsModel>();
            model = NotificationAppService.GetNotificationDetails(null, true);

            // Only the date parts are compared, so a notification delivered later today still
            // appears.
            model = model.Where(n => n.DeliveredDate.Date <= DateTime.Now.Date).OrderByDescending(n => n.DeliveredDate).ToList();
            MyListView.ItemsSource = model;
            // Opacity is reset to zero at once, so the two-second fade replays on every
            // appearance.
            await headerLabel.FadeTo(0, 0);
            await headerLabel.FadeTo(1, 2000, Easing.CubicOut);


        }

        public PastNotificationsListPage()
        {
            InitializeComponent();
            BindingContext = new AppSettingsModel();
          
        }

        async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null) return;

            var model = (NotificationDetailsModel)e.Item;

            ((ListView)sender).SelectedItem = null;
            var notificationPage = new NotificationDetailsPage(model, null, false, false);
            await Navigation.PushAsync(notificationPage);
        }
       
        void myBackButton_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The base result is ignored, and the page is popped explicitly.
                base.OnBackButtonPressed();
                await Navigation.PopAsync();
            });
        }
    }
}
