// Stands in for the Android head (ObriMex.Droid): what Forms.Init(activity, bundle) gives
// Xamarin.Forms core on a phone. The Android UI thread becomes a queue that the program pumps on
// its own thread; platform services, device info and system resources are plain values.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ObriMex.Host
{
    /// <summary>The UI thread: work posted to it runs only when the program pumps it.</summary>
    public sealed class MainThread : SynchronizationContext
    {
        private static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        public static int Id { get; private set; }
        public static MainThread Context { get; private set; }
        public static bool IsCurrent => Environment.CurrentManagedThreadId == Id;

        /// <summary>Makes the calling thread the UI thread, with await continuations coming back to it.</summary>
        public static void Install()
        {
            Id = Environment.CurrentManagedThreadId;
            Context = new MainThread();
            SetSynchronizationContext(Context);
        }

        public static void Post(Action action) => queue.Enqueue(action);

        public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent) { d(state); return; }
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs everything queued; true when something ran. A crash is printed, as the log would show it.</summary>
        public static bool Pump()
        {
            var ran = false;
            while (queue.TryDequeue(out var action))
            {
                ran = true;
                try { action(); }
                catch (Exception e) { Console.WriteLine("! app error on the UI thread: " + e); }
            }
            return ran;
        }
    }

    /// <summary>Device.PlatformServices of Android, reduced to what runs without a screen.</summary>
    public class PlatformServices : IPlatformServices
    {
        private static readonly HttpClient http = new HttpClient();

        public bool IsInvokeRequired => !MainThread.IsCurrent;
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => MainThread.Post(action);

        public Ticker CreateTicker() => new NoAnimationTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return Convert.ToHexString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        }

        /// <summary>Android's sizes in dp.</summary>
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
                case NamedSize.Header: return 14;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();

        public void OpenUriAction(Uri uri) => Console.WriteLine("OPEN " + uri);

        /// <summary>Like Handler.PostDelayed: the callback runs on the UI thread, again while it returns true.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => MainThread.Post(() =>
            {
                if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan);
                else timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public void QuitApplication() => Program.Exit(0);

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));
    }

    /// <summary>The app's isolated storage (Forms keeps its image cache there): a folder beside the app's files.</summary>
    public class AppStorage : IIsolatedStorageFile
    {
        private static string Full(string path) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify), ".isolated", path);
        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    /// <summary>A device with animations turned off: every animation jumps to its end at once.</summary>
    public class NoAnimationTicker : Ticker
    {
        public override bool SystemEnabled => false;
        protected override void EnableTimer() { }
        protected override void DisableTimer() { }
    }

    /// <summary>A portrait phone of 360 x 640 dp at density 3.</summary>
    public class HostDeviceInfo : Xamarin.Forms.Internals.DeviceInfo
    {
        public const int Width = 360, Height = 640;
        public const double Density = 3;
        public HostDeviceInfo() { CurrentOrientation = DeviceOrientation.Portrait; }
        public override Size PixelScreenSize => new Size(Width * Density, Height * Density);
        public override Size ScaledScreenSize => new Size(Width, Height);
        public override double ScalingFactor => Density;
    }

    /// <summary>Application asks for the platform's resources (Android's are device styles the app does not use).</summary>
    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Application.Properties kept in memory (the app does not use them).</summary>
    public class PropertiesDeserializer : IDeserializer
    {
        public Task<IDictionary<string, object>> DeserializePropertiesAsync() => Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>());
        public Task SerializePropertiesAsync(IDictionary<string, object> properties) => Task.CompletedTask;
    }

    public static class FormsPlatform
    {
        /// <summary>What Forms.Init does for core: platform services, device info, idiom, and the dependencies Application needs.</summary>
        public static void Init()
        {
            Device.PlatformServices = new PlatformServices();
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlags(new List<string>());
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertiesDeserializer>();
        }
    }
}
