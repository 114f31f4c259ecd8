/*
 * Drives the catalogue screens end to end against each test's own backend: search by category,
 * name and code, the product page with its attribute pickers and accessory list, the more-info
 * groups and the document list. Each test starts the app in Italian, then reaches a page either by
 * tapping as a user would or by pushing the page for a product read from the app's data store.
 * Property changes and commands run on the UI thread through Ui, and data loaded in the background
 * is awaited with Until before it is checked. Connectivity is switched off only at the end of a
 * test, and AppTest turns it back on before the next.
 */
using System.Linq;
using System.Threading.Tasks;
using Jalmevia.Host;
using Jalmevia.Models;
using Jalmevia.ViewModels;
using Jalmevia.Views;
using Plugin.Connectivity;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xunit;

namespace Jalmevia.Tests
{
    public class CatalogueTests : AppTest
    {
        [Fact]
        public async Task SearchByCategoryFillsEachLevelFromTheOneBeforeAndListsItsProducts()
        {
            await StartInItalian();
            var search = await ShownVM<SearchV, SearchVM>();
            Assert.Equal(new[] { "Valvole", "Attuatori", "Accessori" }, search.PrimoLivello.Select(x => x.Value));

            // Each level's list is asserted straight after the selection, so filling the next
            // level must finish within the same piece of UI-thread work.
            await Ui(() => search.SelectedPrimoLivello = search.PrimoLivello[0]);
            Assert.Equal(new[] { "Valvole a sfera", "Valvole a farfalla" }, search.SecondoLivello.Select(x => x.Value));
            await Ui(() => search.SelectedSecondoLivello = search.SecondoLivello[0]);
            Assert.True(search.Picker3IsVisible);
            // The third picker shows only for a second-level entry that has a further level: the
            // first one here does, the second does not.
            await Ui(() => search.SelectedSecondoLivello = search.SecondoLivello[1]);
            Assert.False(search.Picker3IsVisible);

            // Picking the first level again before searching: the expected results hold both a
            // ball and a butterfly valve, products of both second-level entries.
            await Ui(() => search.SelectedPrimoLivello = search.PrimoLivello[0]);
            await Tap("CERCA");
            var results = await ShownVM<ProductsSearchResutlV, ProductSearchResultVM>();
            await Until(() => results.Prodotti, "products");
            Assert.Equal(new[] { "Valvola a sfera inox VS", "Valvola a farfalla VF" }, results.Prodotti.Select(x => x.Nome));
            Assert.Equal("2 prodotti", results.NumeroProdotti);
        }

        [Fact]
        public async Task SearchByNameAndByCode()
        {
            await StartInItalian();
            // Tap trims only the placeholder it matches, so the entry receives the padded text and
            // the search must still find products 1 and 2.
            await Tap("Cerca per nome prodotto=  attuatore ");
            var results = await ShownVM<ProductsSearchResutlV, ProductSearchResultVM>();
            await Until(() => results.Prodotti, "products");
            Assert.Equal(new[] { 1, 2 }, results.Prodotti.Select(x => x.idprodotto));

            await Ui(() => results.NuovaRicercaCommand.Execute(null));
            // Until needs a non-null value to stop, so the empty string stands for true.
            await Until(() => Screen.Shown is SearchV ? "" : null, "new search");
            await Tap("Cerca per codice prodotto=AP40-DA");
            // Answer waits for the alert, answers it and returns its text, which starts with the
            // article code and then its price.
            Assert.StartsWith("AP40-DA: Prezzo: 180", await Answer("OK"));
            await Tap("Cerca per codice prodotto=KM-F07");
            Assert.StartsWith("KM-F07: Prezzo: 52", await Answer("OK"));
            await Tap("Cerca per codice prodotto=XX-00");
            Assert.Contains("Articolo non trovato", await Answer("OK"));

            // Offline, the code search must warn instead of querying.
            CrossConnectivity.Current.IsConnected = false;
            await Tap("Cerca per codice prodotto=AP40-DA");
            Assert.Contains("Connessione internet assente", await Answer("OK"));
        }

        [Fact]
        public async Task ProductPageFindsTheArticleFromItsAttributesAndTheAccessoryFromItsCode()
        {
            await StartInItalian();
            await Tap("Cerca per nome prodotto=AP");
            var results = await ShownVM<ProductsSearchResutlV, ProductSearchResultVM>();
            await Until(() => results.Prodotti, "products");
            // Setting the selected product is what opens its product page.
            await Ui(() => results.SelectedProduct = results.Prodotti.Single(x => x.idprodotto == 1));
            var product = await ShownVM<SearchProductV, SearchProductVM>();
            await Until(() => product.Picker1, "articles");
            Assert.Equal("Attuatore pneumatico AP", product.CurProdotto.Nome);
            Assert.Equal(new[] { "Coppia", "Azione" }, new[] { product.DescrizionePicker1, product.DescrizionePicker2 });
            Assert.False(product.Picker3IsVisible);

            // Choosing 40 Nm narrows the second picker to the one action that article has; PULISCI
            // then clears the choice and the second picker again holds both values.
            await Ui(() => product.SelectedPicker1 = product.Picker1.Single(x => x.Value == "40 Nm"));
            Assert.Equal(new[] { "Doppio effetto" }, product.Picker2.Select(x => x.Value));
            await Tap("TROVA");
            Assert.StartsWith("AP40-DA: Prezzo: 180", await Answer("OK"));
            await Tap("PULISCI");
            Assert.Null(product.SelectedPicker1);
            Assert.Equal(2, product.Picker2.Count);

            // The accessory page is pushed directly for product 4, read from the data store off
            // the UI thread.
            var km = await Prodotto(4);
            await Ui(() => Screen.Shown.Navigation.PushAsync(new SearchProductV(km)));
            var accessory = await ShownVM<SearchProductV, SearchProductVM>();
            await Until(() => accessory.EntryAccessoriAttuatoriIsEnabled, "accessories");
            var list = await Ui(() => Descendants(Screen.Shown).OfType<ListView>().Single());
            // Typed in lower case and matched against upper-case codes, so the filter must ignore
            // case; the lambda below gives null while the list is hidden, which fails the
            // assertion.
            await Ui(() => Descendants(Screen.Shown).OfType<Entry>().Single().Text = "km-f1");
            Assert.Equal(new[] { "KM-F10" }, await Ui(() => list.IsVisible ? list.ItemsSource.Cast<string>().ToArray() : null));
            await Ui(() => list.SelectedItem = "KM-F10");
            Assert.StartsWith("KM-F10: Prezzo: 61", await Answer("OK"));
        }

        [Fact]
        public async Task MoreInfoShowsTheGroupsTextsAndTheAccessories()
        {
            await StartInItalian();
            var ap = await Prodotto(1);
            await Ui(() => Screen.Shown.Navigation.PushAsync(new InfoProductV(ap)));
            var info = await ShownVM<InfoProductV, InfoProductVM>();
            await Until(() => info.GruppoMetadati, "groups");
            Assert.Equal(new[] { "Caratteristiche", "Dimensioni" }, info.GruppoMetadati.Select(x => x.gruppo_metadati_it));

            await Ui(() => info.CurGruppoProdotto = info.GruppoMetadati[0]);
            var detail = await ShownVM<GruppoMetadatiProdottoDetailV, GruppoMetadatiProdottoDetailVM>();
            await Until(() => detail.ContentHtml, "html");
            Assert.Contains("Corpo in alluminio anodizzato.", detail.ContentHtml);
            Assert.DoesNotContain("Quote di ingombro", detail.ContentHtml);
            Assert.Equal("Attuatore pneumatico AP", detail.CurProdotto.Nome);
            var web = await Ui(() => Descendants(Screen.Shown).OfType<WebView>().Single());
            // A link in the shown HTML must be cancelled, so the web view never navigates to it.
            var link = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, "file:///android_asset/local_https://example.com/ap.pdf");
            await Ui(() => ((IWebViewController)web).SendNavigating(link));
            Assert.True(link.Cancel);

            await Ui(() => Screen.Shown.Navigation.PopAsync());
            // The search page reached from the product info lists only the accessory category.
            await Ui(() => info.GoToHomePage.Execute(null));
            var accessories = await ShownVM<SearchV, SearchVM>();
            await Until(() => accessories.PrimoLivello, "accessory categories");
            Assert.Equal(new[] { "Kit di montaggio" }, accessories.PrimoLivello.Select(x => x.Value));

            var km = await Prodotto(4);
            // A view model built without its page, given the shown page's navigation, so its
            // command can push the accessory's detail page.
            await Ui(() => new SearchProductVM(km) { Navigation = Screen.Shown.Navigation }.GoToDetailCommand.Execute(null));
            var accessoryInfo = await ShownVM<GruppoMetadatiProdottoDetailV, GruppoMetadatiProdottoDetailVM>();
            await Until(() => accessoryInfo.ContentHtml, "accessory html");
            Assert.Contains("Viti comprese.", accessoryInfo.ContentHtml);
            Assert.DoesNotContain("senza id", accessoryInfo.ContentHtml);
        }

        [Fact]
        public async Task DocumentsAreGroupedByCategoryAndATapOpensThePdf()
        {
            await StartInItalian();
            var ap = await Prodotto(1);
            await Ui(() => Screen.Shown.Navigation.PushAsync(new DocumentiDownloadV(ap)));
            var documents = await ShownVM<DocumentiDownloadV, DocumentiDownloadVM>();
            await Until(() => documents.ListaDocumenti, "documents");
            Assert.Equal(new[] { "Schede tecniche", "Manuali" }, documents.ListaDocumenti.Select(x => x.Categoria));
            Assert.Equal("3 documenti", documents.NumeroPdf);
            Assert.False(documents.NoDocuments);

            // The documents are grouped, so this is the first document of the second group, the
            // manuals; choosing it must send a PDF view intent for its URL.
            await Ui(() => documents.PdfSelected = documents.ListaDocumenti[1][0]);
            var intent = CrossCurrentActivity.Current.Activity.LastIntent;
            Assert.Equal("application/pdf", intent.Type);
            Assert.Equal("https://example.com/pdf/manuale-ap.pdf", intent.Data.ToString());

            CrossConnectivity.Current.IsConnected = false;
            // Refreshing offline must leave the list empty and set NoDocuments.
            await Ui(() => documents.RefreshCommand.Execute(null));
            await Until(() => documents.NoDocuments, "no documents offline");
        }

        /// <summary>
        /// Reads a product through the app's data store, as its own pages do.
        /// </summary>
        static Task<Prodotto> Prodotto(int id) => DependencyService.Get<Services.IJalmeviaDataStore>().Prodotti.GetItemAsync(id);
    }
}
