/*
 * Lets the user add, look up, update and delete person records by integer Id through one shared
 * FirebaseService instance, and shows every person in lstPersons. The add, retrieve, update and
 * delete handlers first parse the Id field with ReadId and stop if it is not a number. Add, update
 * and delete then call the service and reload the whole list from GetAllPersons, so the list shows
 * what the service returns rather than local edits.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using CyteraTrivia.Services;
using CyteraTrivia.Models;

namespace CyteraTrivia
{
    public partial class FirebasePersonsPage : ContentPage
    {
        private FirebaseService firebaseHelper = new FirebaseService();

        public FirebasePersonsPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
         
            // The list is fetched again every time the page appears, including when the user comes
            // back from another page.
            var PersonList = await firebaseHelper.GetAllPersons();
            lstPersons.ItemsSource = PersonList;
        }

      
        /// <summary>
        /// The Id field as a number, or null after telling the user it must be one.
        /// </summary>
        async Task<int?> ReadId()
        {
            // A null or blank field, or text outside the int range such as 3000000000, fails here,
            // so the user gets the alert instead of an exception.
            if (int.TryParse(txtId.Text, out var id))
                return id;
            await DisplayAlert("Error", "Please enter a numeric Id", "OK");
            return null;
        }

        async void BtnAdd_Clicked(System.Object sender, System.EventArgs e)
        {
            // The Id field must hold a valid integer before adding; otherwise nothing is added.
            var id = await ReadId();
            if (id == null)
                return;
            await firebaseHelper.AddPerson(id.Value, txtName.Text);
            // The fields are cleared only after the service call has completed.
            txtId.Text = string.Empty; txtName.Text = string.Empty;
            await DisplayAlert("Success", "Person Added Successfully", "OK");
            var PersonList = await firebaseHelper.GetAllPersons();
            lstPersons.ItemsSource = PersonList;
        }

        async void BtnRetrive_Clicked(System.Object sender, System.EventArgs e)
        {
            var id = await ReadId();
            if (id == null)
                return;
            var Person = await firebaseHelper.GetPerson(id.Value);
            // A null result means no person has that Id; the fields are overwritten only when a
            // person was found.
            if (Person != null)
            {
                txtId.Text = Person.PersonId.ToString();
                txtName.Text = Person.Name;
                await DisplayAlert("Success", "Person Retrive Successfully", "OK");
            }
            else
            {
                await DisplayAlert("Success", "No Person Available", "OK");
            }
        }

        async void BtnUpdate_Clicked(System.Object sender, System.EventArgs e)
        {
            var id = await ReadId();
            if (id == null)
                return;
            await firebaseHelper.UpdatePerson(id.Value, txtName.Text);
            txtId.Text = string.Empty; txtName.Text = string.Empty;
            await DisplayAlert("Success", "Person Updated Successfully", "OK");
            var PersonList = await firebaseHelper.GetAllPersons();
            lstPersons.ItemsSource = PersonList;
        }

        async void BtnDelete_Clicked(System.Object sender, System.EventArgs e)
        {
            var id = await ReadId();
            if (id == null)
                return;
            // Unlike add and update, delete leaves the Id and Name fields as they were.
            await firebaseHelper.DeletePerson(id.Value);
            await DisplayAlert("Success", "Person Deleted Successfully", "OK");
            var PersonList = await firebaseHelper.GetAllPersons();
            lstPersons.ItemsSource = PersonList;
        }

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
