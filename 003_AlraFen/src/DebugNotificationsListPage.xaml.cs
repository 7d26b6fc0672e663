using AlraFen.Models;
using AlraFen.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json.Linq;

namespace AlraFen
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DebugNotificationsListPage : ContentPage
	{
		/// <summary>
		/// The list is refetched here rather than in the constructor so each visit shows the
		/// current notifications.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();

			var items = new List<NotificationDetailsModel>();                        
			items = NotificationAppService.GetNotificationDetails(null,true);
			// Sorted on every appearance, so returning from the details page rebuilds the list in
			// newest-delivered-first order.
			items = items.OrderByDescending(n => n.DeliveredDate).ToList();

			MyListView.ItemsSource = items;
		}

		public DebugNotificationsListPage()
        {
			InitializeComponent();

			// Set binding context for all later data binding.
			BindingContext = new AppSettingsModel();
		}		
		
		/// <summary>
		/// Tapping opens the details page read-only; the selection is cleared first so the same row
		/// can be tapped again after coming back.
		/// </summary>
		async void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
		{
			if (e.Item == null)
			{
				return;
			}

			//Get the selected item.
			var item = (NotificationDetailsModel)e.Item;

			//Deselect the item.
			((ListView)sender).SelectedItem = null;
			
			//For now not giving the ability to update from this screen.
			await Navigation.PushAsync(new NotificationDetailsPage(item, null,false,true));
		}
	}
}
