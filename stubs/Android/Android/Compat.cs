// Stand-in of AndroidX.Core (AndroidX.Core.App: NotificationCompat, ActivityCompat;
// AndroidX.Core.Content: ContextCompat): the notification builder as the app uses it, and permissions
// as the app's manifest grants them on the stand-in phone. Not the real library.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using StandIn;

namespace AndroidX.Core.App
{
    public static class NotificationCompat
    {
        public const int VisibilityPublic = 1;
        public const string CategoryMessage = "msg";

        public abstract class Style : Java.Lang.Object
        {
            internal string BigTitle, Summary, Big;
            internal Bitmap Picture;
        }

        public class BigTextStyle : Style
        {
            public BigTextStyle BigText(string cs) { Big = cs; return this; }
        }

        public class BigPictureStyle : Style
        {
            public BigPictureStyle SetBigContentTitle(string title) { BigTitle = title; return this; }
            public BigPictureStyle SetSummaryText(string cs) { Summary = cs; return this; }
            public BigPictureStyle BigPicture(Bitmap b) { Picture = b; return this; }
        }

        public class Action : Java.Lang.Object
        {
            public string Title { get; private set; }
            public PendingIntent ActionIntent { get; private set; }
            public int Icon { get; private set; }

            public class Builder : Java.Lang.Object
            {
                readonly Action action;
                public Builder(int icon, string title, PendingIntent intent) { action = new Action { Icon = icon, Title = title, ActionIntent = intent }; }
                public Action Build() => action;
            }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification { Actions = new List<Action>() };
            Style style;

            public Builder(Context context, string channelId) { n.ChannelId = channelId; }

            /// <summary>
            /// SetSmallIcon, SetVisibility, SetCategory and SetColor ignore their argument in this
            /// stub, unlike AndroidX, which stores each value on the built notification.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetAutoCancel(bool autoCancel) { n.AutoCancel = autoCancel; return this; }
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetStyle(Style s) { style = s; return this; }
            public Builder SetVisibility(int visibility) => this;
            public Builder SetCategory(string category) => this;
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Builder SetColor(int argb) => this;
            public Builder AddAction(Action action) { n.Actions.Add(action); return this; }
            public Builder SetChannelId(string channelId) { n.ChannelId = channelId; return this; }

            /// <summary>The notification as the expanded shade shows it: the style's title, text and picture win.</summary>
            public Notification Build()
            {
                n.Title = style?.BigTitle ?? n.Title;
                n.Text = style?.Big ?? style?.Summary;
                n.Picture = style?.Picture;
                return n;
            }
        }
    }

    /// <summary>
    /// RequestPermissions here only shows the request on the phone screen and never reports a
    /// result, unlike Android, which later calls the activity's OnRequestPermissionsResult.
    /// </summary>
    public static class ActivityCompat
    {
        /// <summary>Asks the user for permissions: the device screen shows the request.</summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) =>
            Phone.Show("permission request: " + string.Join(", ", permissions));
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        /// <summary>The stand-in phone has granted the permissions the app's manifest asks for.</summary>
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            System.Xml.Linq.XNamespace android = "http://schemas.android.com/apk/res/android";
            var asked = AndroidDevice.Manifest?.Root?.Elements("uses-permission").Any(e => (string)e.Attribute(android + "name") == permission) == true;
            return asked ? Permission.Granted : Permission.Denied;
        }
    }
}
