using System;
using Xamarin.Forms;
using CyteraTrivia.Services;
using CyteraTrivia.Models;

namespace CyteraTrivia
{
    public partial class Page1 : ContentPage
    {
        /// <summary>
        /// Each page instance creates its own service.
        /// </summary>
        private FirebaseService firebaseHelper = new FirebaseService();

        public Page1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the full person list every time the page appears.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
         
            var PersonList = await firebaseHelper.GetAllPersons();
            lstPersons.ItemsSource = PersonList;
        }

      

        async void BtnAdd_Clicked(System.Object sender, System.EventArgs e)
        {
            // Convert.ToInt32 throws on empty or non-numeric text and returns 0 for null, so the
            // Id field must hold a valid integer before adding.
            await firebaseHelper.AddPerson(Convert.ToInt32(txtId.Text), txtName.Text);
            // Fields are cleared only after the add completes, so a failing add leaves the input
            // in place.
            txtId.Text = string.Empty; txtName.Text = string.Empty;
            await DisplayAlert("Success", "Person Added Successfully", "OK");
            var PersonList = await firebaseHelper.GetAllPersons();
            lstPersons.ItemsSource = PersonList;
        }

        async void BtnRetrive_Clicked(System.Object sender, System.EventArgs e)
        {
            // Shows the found person's values in the input fields, leaving them for a later update
            // or delete.
            var Person = await firebaseHelper.GetPerson(Convert.ToInt32(txtId.Text));
            if (Person != null)
            {
                txtId.Text = Person.PersonId.ToString();
                txtName.Text = Person.Name;
                await DisplayAlert("Success", "Person Retrive Successfully", "OK");
            }
            else
            {
                // A missing person is still reported under a "Success" title.
                await DisplayAlert("Success", "No Person Available", "OK");
            }
        }

        async void BtnUpdate_Clicked(System.Object sender, System.EventArgs e)
        {
            // The Id field selects which record gets the new name.
            await firebaseHelper.UpdatePerson(Convert.ToInt32(txtId.Text), txtName.Text);
            txtId.Text = string.Empty; txtName.Text = string.Empty;
            await DisplayAlert("Success", "Person Updated Successfully", "OK");
            var PersonList = await firebaseHelper.GetAllPersons();
            lstPersons.ItemsSource = PersonList;
        }

        async void BtnDelete_Clicked(System.Object sender, System.EventArgs e)
        {
            // The fields are not cleared after deleting, unlike after adding or updating.
            await firebaseHelper.DeletePerson(Convert.ToInt32(txtId.Text));
            await DisplayAlert("Success", "Person Deleted Successfully", "OK");
            var PersonList = await firebaseHelper.GetAllPersons();
            lstPersons.ItemsSource = PersonList;
        }

        /// <summary>
        /// Only clears the fields, reports an add and reloads the list; no record is written here.
        /// </summary>
        async void btnAddHighScore_Clicked(object sender, EventArgs e)
        {
            txtId.Text = string.Empty;
            txtName.Text = string.Empty;
            await DisplayAlert("Success", "Person Added Successfully", "OK");
            var PersonList = await firebaseHelper.GetAllPersons();
            lstPersons.ItemsSource = PersonList;
        }
    }
}
