/*
 * Binds the page's controls to a new AppSettingsModel. One button pushes the Firebase persons page
 * onto the navigation stack, and another shows a not-yet-available alert.
 */
using CyteraTrivia.Models;
using CyteraTrivia.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyteraTrivia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DebugPanelPage : ContentPage
    {
        public DebugPanelPage()
        {
            InitializeComponent();
            // Each page instance gets its own model, so bindings read settings through it.
            BindingContext = new AppSettingsModel();

        }

        async private void  FirebaseButton_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new FirebasePersonsPage());

        }

        private void InviteAFriend(object sender, EventArgs e)
        {
            DisplayAlert("Comming Soon","Sorry Not Yet!","Close");
        }

        async private void CastToTv(object sender, EventArgs e)
        {
        }
    }
}
