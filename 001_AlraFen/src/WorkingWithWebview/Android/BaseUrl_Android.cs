/*
 * Returns the base URL of the Android assets folder, for loading bundled files into a web view.
 */
using AlraFen.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(WorkingWithWebview.Android.BaseUrl_Android))]
namespace WorkingWithWebview.Android
{
    public class BaseUrl_Android : IBaseUrl
    {
        public string Get()
        {
            return "file:////android_asset/";
        }
    }
}
