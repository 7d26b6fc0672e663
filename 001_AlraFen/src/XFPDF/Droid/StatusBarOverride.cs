/*
 * Sets the status bar colour from a hex string through the current activity, which must be a
 * MainActivity.
 */
using Android.Graphics;
using AlraFen.Droid;
using AlraFen.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(XFPDF.Droid.StatusBarOverride))]
namespace XFPDF.Droid
{
    public class StatusBarOverride : IStatusBarOverride
    {
        public void SetColor(string hexColor)
        {
            var mainActivity = Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity as MainActivity;
            // ParseColor accepts forms like "#RRGGBB" or "#AARRGGBB" and throws on others.
            mainActivity.SetStatusBarColor(Android.Graphics.Color.ParseColor(hexColor));
        }
    }
}
