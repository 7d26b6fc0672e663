// Stand-in of Xamarin.Essentials MainThread, Launcher, Email and Share: work goes onto the stand-in
// phone's main thread; what is opened, composed or shared is shown on its screen. Not the real library.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using StandIn;

namespace Xamarin.Essentials
{
    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action) => Phone.Main.Enqueue(action);
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Phone.Show("opened: " + uri);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Always reports success; the library returns false when nothing can open the address.
        /// </summary>
        public static Task<bool> TryOpenAsync(Uri uri)
        {
            Phone.Show("opened: " + uri);
            return Task.FromResult(true);
        }
    }

    public enum EmailBodyFormat { PlainText }

    public class EmailAttachment
    {
        public EmailAttachment(string fullPath) => FullPath = fullPath;
        public string FullPath { get; }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; } = new List<string>();
        public EmailBodyFormat BodyFormat { get; set; }
        public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }

    public static class Email
    {
        /// <summary>
        /// Never throws FeatureNotSupportedException, which the library throws when the device
        /// cannot compose email.
        /// </summary>
        public static Task ComposeAsync(EmailMessage message)
        {
            var attached = message.Attachments.ConvertAll(a => a.FullPath);
            Phone.Show($"email to {string.Join(", ", message.To ?? new List<string>())}: {message.Subject}\n{message.Body}"
                + (attached.Count > 0 ? "\nattached: " + string.Join(", ", attached) : ""));
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Uri { get; set; }
        public System.Drawing.Rectangle PresentationSourceBounds { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Phone.Show($"share sheet \"{request.Title}\": {request.Subject} {request.Uri}");
            return Task.CompletedTask;
        }
    }
}
