/*
 * Shows the notifications that are flagged as planning resources and opens a details page for the
 * one tapped. The list is rebuilt from the notification service each time the page appears, sorted
 * by planning order id, and then the header fades in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlraFen.Models;
using AlraFen.Services;
using Xamarin.Forms;
using FFImageLoading.Work;
using Syncfusion.Licensing;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using Microsoft.AppCenter.Crashes;

namespace AlraFen
{    
    public partial class PlanningResourcesListPage : ContentPage
    {
        protected async override void OnAppearing()
        {
            base.OnAppearing();

            List<NotificationDetailsModel> lstNotifications = new List<NotificationDetailsModel>();
            lstNotifications = NotificationAppService.GetNotificationDetails(null, true);

            // Keeps only items that are both shown on the notification list and marked as planning
            // resources. Because this runs on every appearance, the list is refreshed when
            // returning from the details page.
            lstNotifications = lstNotifications.Where(n => n.ShowOnNotificationList && n.IsPlanningResource).OrderBy(n => n.PlanningResourceOrderId).ToList();
            MyListView.ItemsSource = lstNotifications;

            // Hides the header instantly so the two-second fade-in replays on each appearance.
            await headerLabel.FadeTo(0, 0);
            await headerLabel.FadeTo(1, 2000, Easing.CubicOut);
        }

        public PlanningResourcesListPage()
        {
            InitializeComponent();

            BindingContext = new AppSettingsModel();
        }

        async void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            if (e.Item == null)
                return;

            var notificationModel = (NotificationDetailsModel)e.Item;

            ((ListView)sender).SelectedItem = null; // de-select the row

            await Navigation.PushAsync(new NotificationDetailsPage(notificationModel, null, false, true));
        }

        private void myBackButton_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                OnBackButtonPressed();
                // The return value of OnBackButtonPressed is ignored, and the page is always
                // popped here.
                await Navigation.PopAsync();
            });
        }
    }
}
