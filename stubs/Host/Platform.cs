// Stand-in for the Android platform's part of Xamarin.Forms: what Forms.Init and the activity
// give the shared code. One thread plays the UI thread: the app's code and its awaits run there, and
// after each piece of work the Screen shows the page now on top. Application.Properties are kept
// in a JSON file of the data folder, as the device keeps them.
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
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Jalmevia.Host
{
    public static class Platform
    {
        public static MainThread MainThread { get; private set; }

        /// <summary>
        /// Starts the UI thread and gives Xamarin.Forms its platform; dataFolder holds the database
        /// and the properties.
        /// </summary>
        public static void Init(string dataFolder)
        {
            Directory.CreateDirectory(dataFolder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.GetFullPath(dataFolder));
            if (MainThread != null) return;
            MainThread = new MainThread();
            Device.PlatformServices = new PlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<SystemResourcesProvider>();
            DependencyService.Register<Deserializer>();
        }

        /// <summary>
        /// What the activity does: the backend from its setting, a new App, its start and its page
        /// shown.
        /// </summary>
        public static Task StartApp(string backendUrl) => MainThread.Run(() =>
        {
            App.BackendUrl = backendUrl;
            var app = new App();
            app.SendStart();
            return Task.CompletedTask;
        });
    }

    public sealed class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;

        public MainThread()
        {
            thread = new Thread(() =>
            {
                SetSynchronizationContext(this);
                foreach (var action in queue.GetConsumingEnumerable())
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine(ex);
                    }
                    Screen.Update();
                }
            }) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent) d(state);
            else Run(() => { d(state); return Task.CompletedTask; }).Wait();
        }

        /// <summary>
        /// Runs f on the UI thread; the task ends when f's task does.
        /// </summary>
        public Task<T> Run<T>(Func<Task<T>> f)
        {
            var done = new TaskCompletionSource<T>();
            Post(async _ =>
            {
                try { done.SetResult(await f()); }
                catch (Exception ex) { done.SetException(ex); }
            }, null);
            return done.Task;
        }

        public Task Run(Func<Task> f) => Run(async () => { await f(); return true; });
    }

    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Platform.MainThread.IsCurrent;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light here, while the Android platform reads the device's night mode setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Platform.MainThread.Post(_ => action(), null);

        public Ticker CreateTicker() => new HostTicker();

        /// <summary>
        /// Only these two assemblies are scanned here, where the Android platform returns every
        /// assembly loaded in the app domain.
        /// </summary>
        public Assembly[] GetAssemblies() => new[] { typeof(App).Assembly, typeof(Platform).Assembly };

        public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
            size switch { NamedSize.Micro => 10, NamedSize.Small => 12, NamedSize.Large => 22, _ => 16 };

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            await new HttpClient().GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new IsolatedStorageFile();

        /// <summary>
        /// Only prints the link here, where the Android platform starts an activity to view it.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine($"[uri] {uri}");

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (!callback()) timer.Dispose();
            }), null, interval, interval);
        }

        public void QuitApplication() { }

        /// <summary>
        /// Every view measures 100 by 40 here whatever the constraints, while the Android platform
        /// measures the view's native renderer.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(100, 40));
    }

    class HostTicker : Ticker
    {
        Timer timer;

        protected override void EnableTimer() =>
            timer = new Timer(_ => Platform.MainThread.Post(__ => SendSignals(), null), null, 16, 16);

        protected override void DisableTimer() => timer?.Dispose();
    }

    /// <summary>
    /// The app's own files (the image cache), in the data folder.
    /// </summary>
    class IsolatedStorageFile : IIsolatedStorageFile
    {
        static string Full(string path) => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary here, unlike the Android platform, which supplies the built-in
        /// system styles.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    class Deserializer : IDeserializer
    {
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Properties.json");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync() => Task.FromResult<IDictionary<string, object>>(
            File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath),
                new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) : null);

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(properties));
            return Task.CompletedTask;
        }
    }
}
