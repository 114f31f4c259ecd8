using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Jalmevia.Host;
using Microsoft.AspNetCore.Builder;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

// App, Xamarin.Forms and the device are one per process: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jalmevia.Tests
{
    /// <summary>
    /// Each test has its own backend stand-in on 127.0.0.1 and its own device data, and starts the
    /// app as the host does; it acts on the page shown through the UI thread.
    /// </summary>
    public abstract class AppTest : IAsyncLifetime
    {
        protected WebApplication Backend;
        protected string Url;
        protected readonly List<string> BindingErrors = new List<string>();

        public async Task InitializeAsync()
        {
            Backend = Jalmevia.Backend.Backend.Create("http://127.0.0.1:0");
            await Backend.StartAsync();
            Url = Backend.Urls.First() + "/";
            CrossConnectivity.Current.IsConnected = true;
            App.UseZip = true;
            Platform.Init(Path.Combine(Path.GetTempPath(), "jalmevia-tests", Guid.NewGuid().ToString("N")));
            Log.Listeners.Clear();
            Log.Listeners.Add(new DelegateLogListener((category, message) =>
            {
                if (category == "Binding") lock (BindingErrors) BindingErrors.Add(message);
            }));
        }

        public async Task DisposeAsync() => await Backend.DisposeAsync();

        protected Task Start() => Platform.StartApp(Url);

        /// <summary>Starts the app, chooses Italian and waits for the main page.</summary>
        protected async Task StartInItalian()
        {
            await Start();
            await Tap("VERSIONE ITALIANA");
            await Shown<Views.SearchV>();
        }

        /// <summary>Starts in Italian, logs in and taps the button of the Archive tab.</summary>
        protected async Task OpenArchive(string button)
        {
            await StartInItalian();
            await Login();
            await Ui(() => App.CurrentApp.GoToTab(Models.Enums.EPages.Archivio, null, false, false, false));
            await Tap(button);
        }

        protected Task Ui(Action action) => Platform.MainThread.Run(() => { action(); return Task.CompletedTask; });

        protected Task<T> Ui<T>(Func<T> get) => Platform.MainThread.Run(() => Task.FromResult(get()));

        protected Task Ui(Func<Task> action) => Platform.MainThread.Run(action);

        /// <summary>Waits until get, read on the UI thread, gives a value.</summary>
        protected async Task<T> Until<T>(Func<T> get, string what = null) where T : class
        {
            for (var i = 0; i < 500; i++)
            {
                var value = await Ui(get);
                if (value != null) return value;
                await Task.Delay(20);
            }
            throw new TimeoutException(what ?? $"no {typeof(T).Name}; shown: {Screen.Shown?.GetType().Name}, dialog: {Screen.Dialog}");
        }

        protected async Task Until(Func<bool> condition, string what) => await Until(() => condition() ? "" : null, what);

        protected async Task Until(Func<Task<bool>> condition, string what)
        {
            for (var i = 0; i < 500 && !await condition(); i++) await Task.Delay(20);
            Assert.True(await condition(), what);
        }

        protected Task<TPage> Shown<TPage>() where TPage : Page => Until(() => Screen.Shown as TPage);

        protected async Task<TViewModel> ShownVM<TPage, TViewModel>() where TPage : Page =>
            (TViewModel)(await Shown<TPage>()).BindingContext;

        protected Task Tap(string text) => Ui(() => Assert.True(Screen.Tap(text), $"nothing to tap: {text} on {Screen.Shown?.GetType().Name}"));

        /// <summary>Waits for a dialog, checks its text and answers it.</summary>
        protected async Task<string> Answer(string button)
        {
            var dialog = await Until(() => Screen.Dialog);
            await Ui(() => Screen.Answer(button));
            return dialog;
        }

        protected static IEnumerable<Element> Descendants(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Descendants))
                .Concat(element is MasterDetailPage home ? Descendants(home.Master).Concat(Descendants(home.Detail)) : Enumerable.Empty<Element>());

        /// <summary>Logs in from the toolbar of the page shown.</summary>
        protected async Task Login(string email = "mario.rossi@example.com", string password = "password1")
        {
            await Tap("Login");
            var login = await ShownVM<Views.LoginV, ViewModels.LoginVM>();
            await Ui(() => { login.Email = email; login.Password = password; });
            await Tap("LOGIN");
            if (password.StartsWith("password"))
                await Until(() => !(Screen.Shown is Views.LoginV), "login page closed");
        }
    }
}
