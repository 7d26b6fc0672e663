/*
 * Shows a popup announcing a feature: the host sets Message, FeaturedImageSource and the
 * ClosePopUp callback. Each layout change copies the message to the label, sizes the image from
 * the view's height, then fades the view in. The close button hands false to the host's callback.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;

namespace AlraFen.Services.DisplayPopUpViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewFeatureView : ContentView
    {
        public Action<bool> ClosePopUp { get; set; }
        public ImageSource FeaturedImageSource { get; set; }
        public string Message { get; set; }

        public NewFeatureView()
        {
            InitializeComponent();
        }

        void ClosePopUp_Clicked(object sender, EventArgs e)
        {
            // ClosePopUp must be set by the host before this button is clicked.
            ClosePopUp(false);
        }

        void ContentView_LayoutChanged(object sender, EventArgs e)
        {
            // This runs on every layout change, so the fade repeats each time.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (Message != null)
                {
                    this.message.Text = Message;
                }

                if (FeaturedImageSource != null)
                {
                    // The height comes from the current layout, for example a Height of 500 gives
                    // 300.
                    this.featuredImage.HeightRequest = this.Height * 0.6;
                }

                await this.FadeTo(1, 300, Easing.CubicIn);
            });
        }
    }
}
