/*
 * Blue label that shows the given text, or the address itself if no text is given, and opens the
 * link through the system launcher when tapped.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace AlraFen.Layout
{
    public class SimpleLinkLabel : Label
    {
        public SimpleLinkLabel(Uri uri, string labelText = null)
        {
            Text = labelText ?? uri.ToString();
            TextColor = Color.Blue;

            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    Launcher.OpenAsync(uri);
                })
            });
        }
    }
}
