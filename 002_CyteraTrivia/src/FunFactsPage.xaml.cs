/*
 * Shows fun facts one at a time. The constructor takes the shared fact list, shuffles it, shows a
 * fact and logs an analytics event. Each tap advances the index, wrapping to zero after the last
 * fact, then sets the label text and binding context to that fact. The back button runs the page's
 * back logic and then pops the page.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using CyteraTrivia;
using CyteraTrivia.ExtentionMethods;
using CyteraTrivia.Facts;
using CyteraTrivia.Facts.Models;
using CyteraTrivia.Models;
using CyteraTrivia.Services;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace CyteraTrivia
{
    public partial class FunFactsPage : ContentPage
    {
        /// <summary>
        /// True when the index is at the last position; with 10 facts, that is index 9.
        /// </summary>
        private bool LastFact { get { return (CurrentFactIndex >= CurrentFactList.Count - 1); } }
        public int CurrentFactIndex = 0;
        public int CurrentBackgroundIndex =0;
        public List<string> BackgroundImages;
        public List<FunFactModel> CurrentFactList;
        private FunFactModel CurrentFact;
        public FunFactsPage()
        {
            InitializeComponent();
            CurrentFactList = FunFacts.Facts;
            CurrentFactList.ShuffleList();
            // The index starts at 0 and is incremented before it is read, so the first fact shown
            // is at index 1, and index 0 appears only after the list wraps.
            LoadNextFact();
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Starting Fun Facts");
        }

        #region overridden methods
        protected override void OnAppearing()
        {
            base.OnAppearing();

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        #endregion

        #region events
        /// <summary>
        /// Lets the XAML tap event reuse the parameterless loader.
        /// </summary>
        void LoadNextFact(Object sender, System.EventArgs e)
        {
            LoadNextFact();
        }
        #endregion

        #region methods
        public void LoadNextFact()
        {
            CurrentFactIndex++;

            // With 5 facts, index 4 becomes 5, which is above 4, so it resets to 0; with an empty
            // list the reset still leaves 0, and the indexer below throws.
            if (CurrentFactIndex > (CurrentFactList.Count - 1)) { CurrentFactIndex = 0; }
            

            CurrentFact = CurrentFactList[CurrentFactIndex];

            lblFact.Text = CurrentFact.Fact;
            // Setting the binding context to the fact refreshes any other XAML bindings against
            // it.
            BindingContext = CurrentFact;
        }
        #endregion

        private void myBackButton_Clicked(object sender, EventArgs e)
        {
            
            OnBackButtonPressed();
            Navigation.PopAsync();
            
        }
    }
}
