// Stand-in of the Android API (Mono.Android): the base types that the activity and Forms stand-ins share.
// Not the real platform.
using System;
using Android.OS;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public IntPtr Handle => IntPtr.Zero;
        public virtual void Dispose() { }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }
    public class PersistableBundle : Java.Lang.Object { }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object { }

    public class Intent : Java.Lang.Object
    {
        public Intent() { }
        public Intent(Context context, Type type) { ComponentType = type; }
        public Type ComponentType { get; set; }
    }
}

namespace Android.App
{
    using Android.Content;

    public class Activity : Context
    {
        public Intent Intent { get; set; }
        public bool IsFinishing { get; private set; }
        public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState) { }
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void Finish() { IsFinishing = true; }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity { }
}
