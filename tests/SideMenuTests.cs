/*
 * Checks the side menu entries: Menu opens the menu, waits for it and taps an entry, and each test
 * follows where the entry lands. The tests cover the tab chosen, the reset of the navigation
 * stack, the catalogue reload and the language switch.
 */
using System.Linq;
using System.Threading.Tasks;
using Jalmevia.Host;
using Jalmevia.Models;
using Jalmevia.Services;
using Jalmevia.ViewModels;
using Jalmevia.Views;
using Xamarin.Forms;
using Xunit;

namespace Jalmevia.Tests
{
    public class SideMenuTests : AppTest
    {
        async Task Menu(string entry)
        {
            await Tap("Menù");
            await Shown<SideMenuV>();
            await Tap(entry);
        }

        [Fact]
        public async Task EachEntryOpensItsPageInItsTabAndClosesTheMenu()
        {
            await StartInItalian();
            await Login();
            await Menu("AGGIUNGI CLIENTE");
            // Adding a customer from the menu opens the edit page in insert mode.
            Assert.True((await ShownVM<AnagraficaClientiEditDetailV, AnagraficaClientiEditDetailVM>()).IsInsert);
            await Menu("RIEPILOGO ORDINI");
            await Shown<OrdersV>();
            var tabs = (TabbedPage)((MasterDetailPage)Application.Current.MainPage).Detail;
            // The order summary sits in the second tab.
            Assert.Equal(1, tabs.Children.IndexOf(tabs.CurrentPage));

            // Pushes an extra search page so the reset below has something to drop.
            await Ui(() => Screen.Shown.Navigation.PushAsync(new SearchV(3)));
            await Menu("NUOVA RICERCA");
            var search = await Shown<SearchV>();
            // The tab's stack holds only the new search page, and the menu is closed.
            Assert.Equal(new Page[] { search }, ((NavigationPage)tabs.CurrentPage).Navigation.NavigationStack);
            Assert.False(((MasterDetailPage)Application.Current.MainPage).IsPresented);
        }

        [Fact]
        public async Task UpdatingTheCatalogueReloadsEveryTable()
        {
            await StartInItalian();
            var categorie = DependencyService.Get<IJalmeviaDataStore>().Categorie;
            // A row only in the local store, which the reload must remove.
            await categorie.AddItemAsync(new Categoria { idcategoria = 99, nome_categoria_it = "Solo qui" });
            var home = await Ui(() => Application.Current.MainPage);

            await Menu("AGGIORNA CATALOGO");
            // The reload rebuilds the main page, so a new instance is awaited.
            await Until(() => Application.Current.MainPage != home && Screen.Shown is SearchV, "main page again");
            Assert.DoesNotContain(await categorie.GetItemsAsync(), x => x.idcategoria == 99);
            Assert.NotNull(App.LastUpdate);
        }

        [Fact]
        public async Task ChangingTheLanguageSwitchesEveryText()
        {
            await StartInItalian();
            await Menu("CAMBIA LINGUA");
            var welcome = await ShownVM<WelcomeV, WelcomeVM>();
            Assert.True(welcome.ChangeLanguage);
            await Tap("ENGLISH VERSION");
            var search = await ShownVM<SearchV, SearchVM>();
            Assert.Equal(("SEARCH", "Search by product name"), (Screen.Shown.Title, search.StrCercaPerNomeProdotto));
            // Category 8's name follows the language too.
            Assert.Equal("Pneumatic actuators", (await DependencyService.Get<IJalmeviaDataStore>().Categorie.GetItemAsync(8)).Nome);
        }
    }
}
