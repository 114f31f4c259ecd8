/*
 * Covers start-up: the first start asks for a language and downloads the catalogue with progress,
 * a restart goes straight to the main page, and with the backend down the welcome page shows an
 * error until a retry succeeds.
 */
using System.Linq;
using System.Threading.Tasks;
using Jalmevia.Host;
using Jalmevia.Services;
using Jalmevia.ViewModels;
using Jalmevia.Views;
using Xamarin.Forms;
using Xunit;

namespace Jalmevia.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public async Task FirstStartDownloadsTheCatalogueAndTheNextGoesStraightToTheMainPage()
        {
            await Start();
            var welcome = await ShownVM<WelcomeV, WelcomeVM>();
            Assert.Null(App.CurLang);
            double progress = 0;
            // Keeps the last progress value raised, which must reach 1 once the download ends.
            welcome.PropertyChanged += (s, e) => progress = e.PropertyName == nameof(WelcomeVM.ProgressB) ? welcome.ProgressB : progress;

            await Tap("ENGLISH VERSION");
            var search = await Shown<SearchV>();
            Assert.IsType<MainMasterHomePage>(Application.Current.MainPage);
            Assert.Equal(1, progress);
            Assert.Equal("EN", App.CurLang);
            Assert.NotNull(App.LastUpdate);
            Assert.Equal(10, (await DependencyService.Get<IJalmeviaDataStore>().Categorie.GetItemsAsync()).Count());

            await Start();
            // A new search page shows the restart rebuilt the app, still in English.
            await Until(() => Screen.Shown is SearchV again && again != search, "main page after a restart");
            Assert.Equal("EN", App.CurLang);
        }

        [Fact]
        public async Task WithTheBackendDownTheErrorShowsAndRetryWorksOnceItIsUp()
        {
            await Backend.StopAsync();
            await Start();
            await Tap("VERSIONE ITALIANA");
            var welcome = await ShownVM<WelcomeV, WelcomeVM>();
            await Until(() => welcome.Errore && !welcome.IsRunning, "error shown");
            Assert.False(string.IsNullOrWhiteSpace(welcome.ErroreTxt));
            Assert.True(welcome.IsRunningOrError);

            // Recreates the backend at the same address without the trailing slash.
            Backend = Jalmevia.Backend.Backend.Create(Url.TrimEnd('/'));
            await Backend.StartAsync();
            await Tap("RIPROVA");
            await Shown<SearchV>();
        }
    }
}
