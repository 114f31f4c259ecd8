/*
 * Builds every page with real data, forces every bound list to make all its cells, then checks the
 * binding errors collected meanwhile. Only one known missing property may appear, so any other
 * broken binding in a page or item template fails the test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalmevia.Models;
using Jalmevia.Services;
using Jalmevia.Views;
using Xamarin.Forms;
using Xunit;

namespace Jalmevia.Tests
{
    public class PagesTests : AppTest
    {
        [Fact]
        public async Task EveryPageOpensWithItsViewModelAndFindsWhatItBinds()
        {
            await StartInItalian();
            await Login();
            var dataStore = DependencyService.Get<IJalmeviaDataStore>();
            // Ordering by id makes prodotti[0] the lowest id.
            var prodotti = (await dataStore.Prodotti.GetItemsAsync()).OrderBy(x => x.idprodotto).ToList();
            var cliente = (await dataStore.Clienti.GetItemsAsync()).First();
            // An order with lines, so its detail page has cells to bind.
            var ordine = (await dataStore.Ordini.GetItemsAsync()).First(x => x.carrelli.Count > 0);
            var gruppo = new ProdottoGruppiMetadati { idprodotto = 1, idgruppometadato = 1, gruppo_metadati_it = "Caratteristiche" };
            // Drops errors raised during login, so only these pages count.
            BindingErrors.Clear();

            var pages = await Ui(() => new List<Page>
            {
                new WelcomeV(), new WelcomeV(true), new MainMasterHomePage(), new SearchV(3),
                new ProductsSearchResutlV(2), new ProductsSearchResutlV("valvola"),
                new SearchProductV(prodotti[0]), new SearchProductV(prodotti.First(x => x.accessorio_attuatore == 1)),
                new InfoProductV(prodotti[0]), new GruppoMetadatiProdottoDetailV(gruppo), new GruppoMetadatiProdottoDetailV(prodotti[0]),
                new DocumentiDownloadV(prodotti[0]), new AnagraficaClientiV(), new AnagraficaClientiDetailV(cliente),
                new AnagraficaClientiEditDetailV(cliente), new OrdersV(), new OrdersV(true), new OrdineDetailV(ordine),
                new DateSelectorV(), new LoginV(), new InformazioniAccountV(),
            });
            // Only lists with a set items source are checked; the others have nothing to load.
            var lists = pages.SelectMany(Descendants).OfType<ListView>().Where(x => x.IsSet(ItemsView<Cell>.ItemsSourceProperty)).ToList();
            // Cells are made only once each source has arrived, else empty lists would bind
            // nothing.
            await Until(() => lists.All(x => x.ItemsSource != null), "every list loaded");
            // The platform makes a list's cells as they scroll into view: here all are made.
            await Ui(() =>
            {
                foreach (var list in lists)
                {
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    for (var i = 0; i < cells.Count; i++)
                    {
                        _ = cells[i];
                        // For grouped lists each group's items are enumerated as well.
                        if (list.IsGroupingEnabled) _ = cells.GetGroup(i).ToList();
                    }
                }
            });

            // InfoProductV's item template binds LangIsIT on a group, which has none (known).
            var notFound = BindingErrors.Where(x => x.Contains("property not found")).ToList();
            // The expected error must appear, proving template bindings were reached; any other
            // missing property fails.
            Assert.Contains(notFound, x => x.Contains("'LangIsIT' property not found on 'Jalmevia.Models.ProdottoGruppiMetadati'"));
            Assert.Empty(notFound.Where(x => !x.Contains("'LangIsIT' property not found on 'Jalmevia.Models.ProdottoGruppiMetadati'")));
        }
    }
}
