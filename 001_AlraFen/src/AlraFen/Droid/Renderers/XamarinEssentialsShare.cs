/*
 * Opens the platform share sheet through Xamarin.Essentials, either for a fixed app-listing
 * request built here or for a request passed in. Both paths set presentation bounds first. The
 * bounds are a zero-size rectangle 20 units down only on an iOS tablet; everywhere else, including
 * Android, they are Rectangle.Empty.
 */
using AlraFen.Interfaces;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using AlraFen.Models;

[assembly: Xamarin.Forms.Dependency(typeof(AlraFen.Droid.Renderers.XamarinEssentialsShare))]
namespace AlraFen.Droid.Renderers
{
    public class XamarinEssentialsShare : IXamarinEssentialsShare
    {
        public async Task ShareAppStoreListing()
        {
            var shareRequest = new ShareTextRequest
            {
                Subject = "Countdown To The Mouse",
                Title = $"You should check out the Countdown To The Mouse App!",
                Uri = "https://www.countdown.example/alrafen-app"
            };

            // With an iOS tablet check, this Android code always takes the Empty branch.
            shareRequest.PresentationSourceBounds = DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.Idiom == DeviceIdiom.Tablet
                ? new System.Drawing.Rectangle(0, 20, 0, 0)
                : System.Drawing.Rectangle.Empty;

            await Xamarin.Essentials.Share.RequestAsync(shareRequest);
        }

        public async Task ShareBlogPost(ShareTextRequest shareRequest)
        {
            // Sets the bounds on the caller's own request object, so the caller sees the change
            // after the call.
            shareRequest.PresentationSourceBounds = DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.Idiom == DeviceIdiom.Tablet
                ? new System.Drawing.Rectangle(0, 20, 0, 0)
                : System.Drawing.Rectangle.Empty;

            await Xamarin.Essentials.Share.RequestAsync(shareRequest);
        }
    }
}
