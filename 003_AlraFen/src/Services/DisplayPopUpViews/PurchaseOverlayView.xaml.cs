using System;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace AlraFen.Services.DisplayPopUpViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PurchaseOverlayView : ContentView
    {
        /// <summary>
        /// The root carries AbsoluteLayout flags All with bounds 0,0,1,1, so the overlay fills its
        /// parent AbsoluteLayout and the translucent background covers the page beneath.
        /// </summary>
        public PurchaseOverlayView()
        {
			// Builds the XAML tree, which attaches the tap and click handlers below by method
			// name.
			InitializeComponent();
        }
    
        private async void BtnPurchase_Clicked(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Wired to the round "X" button in the overlay's top corner.
        /// </summary>
        private async void BtnNoThankYou_Clicked(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This will push an additional page explaining what is included with the premium version.
        /// </summary>
        void ShowIncludedWithPremium(object sender, System.EventArgs e)
        {
            // Show explanation of premium.
            Navigation.PushAsync(new PremiumDescriptionPage());
        }

        /// <summary>
        /// This is used if the user bought premium version,
        /// deleted, and then reinstalled the app.
        /// </summary>
        private async void CheckForPreviousPurchase(object sender, System.EventArgs e)
        {

        }
    }
}
