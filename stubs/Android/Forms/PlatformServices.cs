// Stand-in of Xamarin.Forms.Platform.Android's platform services (main thread, timers, animation ticker,
// named sizes, screen metrics, system resources, Application.Properties storage) on the stand-in device.
// Not the real platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using StandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    class PlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();

        public bool IsInvokeRequired => !Phone.Main.IsMainThread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always Light in this stub, whereas Xamarin.Forms on Android reports Dark while the
        /// system's night mode is on.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Phone.Main.Enqueue(action);
        public Ticker CreateTicker() => new FastTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLowerInvariant();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            // A failed status throws here; Xamarin.Forms on Android logs it and returns null
            // instead.
            var response = await http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStore(Path.Combine(Phone.Folder, "isolated"));

        /// <summary>
        /// Only shows the link on the device screen, whereas Xamarin.Forms starts an activity to
        /// view it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Phone.Show("opened " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            var run = FormsDevice.Runs; // a fresh start of the app ends the timers of the one before
            timer = new Timer(_ => Phone.Main.Enqueue(() =>
            {
                if (run == FormsDevice.Runs && callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => (Forms.Context as global::Android.App.Activity)?.Finish();

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Estimates the size from the text instead of measuring a native view: "OK" gives
            // 8·2+16 = 32 wide, capped by widthConstraint, and it is always 40 high.
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? "";
            return new SizeRequest(new Size(Math.Min(widthConstraint, 8 * text.Length + 16), 40));
        }
    }

    /// <summary>Animation frames on the main thread, each a second of animation, so animations end promptly.</summary>
    class FastTicker : Ticker, IDisposable
    {
        Timer timer;
        internal static bool Running;
        /// <summary>
        /// Each tick reports 1000 ms, not the real time since the last frame, so any animation of a
        /// second or less ends at its first tick.
        /// </summary>
        protected override void EnableTimer() { Running = true; timer = new Timer(_ => Phone.Main.Enqueue(() => SendSignals(1000)), null, 10, 10); }
        protected override void DisableTimer() { Running = false; timer?.Dispose(); }
        public void Dispose() => DisableTimer(); // Ticker.SetDefault(null): the app's animations, endless ones too, end with it
    }

    class ScreenInfo : DeviceInfo
    {
        public ScreenInfo() { CurrentOrientation = DeviceOrientation.Portrait; }
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(1080 / ScalingFactor, 1920 / ScalingFactor);
        public override double ScalingFactor => 2.625;
    }

    class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// Empty, unlike Xamarin.Forms, which fills it with the Device.Styles styles.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Application.Properties, kept in a file in the device folder.</summary>
    class PropertiesFile : IDeserializer
    {
        static string FilePath => Path.Combine(Phone.Folder, "PropertyStore.forms");
        static DataContractSerializer Serializer => new DataContractSerializer(typeof(Dictionary<string, object>));

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(FilePath))
                return Task.FromResult<IDictionary<string, object>>(null);
            using (var stream = File.OpenRead(FilePath))
                return Task.FromResult<IDictionary<string, object>>((Dictionary<string, object>)Serializer.ReadObject(stream));
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            using (var stream = File.Create(FilePath))
                Serializer.WriteObject(stream, new Dictionary<string, object>(properties));
            return Task.CompletedTask;
        }
    }

    class FolderStore : IIsolatedStorageFile
    {
        readonly string root;
        public FolderStore(string root) { this.root = root; Directory.CreateDirectory(root); }
        string At(string path) => Path.Combine(root, path);
        public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(At(path)); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(At(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(At(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(At(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(At(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(At(path), mode, access, share));
    }
}
