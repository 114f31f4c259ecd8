/*
 * Drives the customer archive through the running app against a live backend. Each test opens the
 * list with OpenCustomers, acts through taps, dialog answers and view-model setters, then checks
 * the view models and, after a refresh, what the backend returns. The list is grouped, so Names
 * flattens it for assertions.
 */
using System.Linq;
using System.Threading.Tasks;
using Jalmevia.Host;
using Jalmevia.Models;
using Jalmevia.ViewModels;
using Jalmevia.Views;
using Xunit;

namespace Jalmevia.Tests
{
    public class CustomersTests : AppTest
    {
        /// <summary>
        /// Returns only once Clienti is available, so callers can index the groups straight away.
        /// </summary>
        async Task<AnagraficaClientiVM> OpenCustomers()
        {
            await OpenArchive("CLIENTI");
            var customers = await ShownVM<AnagraficaClientiV, AnagraficaClientiVM>();
            await Until(() => customers.Clienti, "customers");
            return customers;
        }

        /// <summary>
        /// Flattens the groups in display order: groups A and B become one array of company names.
        /// </summary>
        static string[] Names(AnagraficaClientiVM customers) => customers.Clienti.SelectMany(x => x).Select(x => x.RagioneSociale).ToArray();

        [Fact]
        public async Task CustomersAreGroupedFilteredAndEditedOnTheBackend()
        {
            var customers = await OpenCustomers();
            // Three customers in two groups; the search that follows matches "BIANCHI" to "Bianchi
            // Valvole", so the filter ignores case.
            Assert.Equal(new[] { "A", "B" }, customers.Clienti.Select(x => x.Titolo));
            Assert.Equal("3 clienti", customers.NumeroContatti);
            await Ui(() => customers.SearchText = "BIANCHI");
            Assert.Equal(new[] { "Bianchi Valvole" }, Names(customers));

            await Ui(() => customers.ClienteSelected = customers.Clienti[0][0]);
            var detail = await ShownVM<AnagraficaClientiDetailV, AnagraficaClientiDetailVM>();
            await Tap("Modifica");
            var edit = await ShownVM<AnagraficaClientiEditDetailV, AnagraficaClientiEditDetailVM>();
            Assert.False(edit.IsInsert);
            await Ui(() => edit.CurCliente.Citta = "Como");
            await Tap("SALVA");
            await Shown<AnagraficaClientiDetailV>();
            // The detail page opened earlier shows the saved city without being reopened.
            Assert.Equal("Como", detail.CurCliente.Citta);

            await Ui(() => customers.RefreshCommand.Execute(null));
            // The refresh reloads from the backend while the filter still holds, so a single group
            // whose first customer is in Como proves the edit was stored there.
            await Until(() => !customers.ClientiIsLoading && customers.Clienti.Count == 1 && customers.Clienti[0][0].Citta == "Como", "saved on the backend");
        }

        [Fact]
        public async Task ANewCustomerNeedsACompanyNameAndGetsTheServersId()
        {
            var customers = await OpenCustomers();
            await Tap("Aggiungi");
            var edit = await ShownVM<AnagraficaClientiEditDetailV, AnagraficaClientiEditDetailVM>();
            Assert.True(edit.IsInsert);
            // An empty company name is refused with an alert, whose text Answer returns.
            await Tap("INSERISCI");
            Assert.Contains("La ragione sociale è obbligatoria", await Answer("OK"));

            // Kept so that the id the server assigns can be checked on it after the page closes.
            var cliente = edit.CurCliente;
            await Ui(() => cliente.RagioneSociale = "Gamma Srl");
            await Tap("INSERISCI");
            await Shown<AnagraficaClientiV>();
            Assert.Equal(5, cliente.IDCliente);
            await Until(() => Names(customers).Contains("Gamma Srl"), "listed");
        }

        [Fact]
        public async Task ADeletedCustomerIsGoneHereAndOnTheBackend()
        {
            var customers = await OpenCustomers();
            // The first confirmation is answered No and must leave the customer; only the second
            // deletes.
            await Tap("Acme Srl>Elimina");
            await Answer("No");
            await Tap("Acme Srl>Elimina");
            await Answer("Sì");
            await Until(() => !Names(customers).Contains("Acme Srl"), "deleted");

            await Ui(() => customers.ClienteSelected = customers.Clienti[0][0]);
            await Tap("Modifica");
            await Tap("ELIMINA");
            await Answer("Sì");
            await Shown<AnagraficaClientiV>();
            // The detail page must be removed from the stack, not just covered.
            Assert.DoesNotContain(await Ui(() => Screen.Shown.Navigation.NavigationStack.ToList()), x => x is AnagraficaClientiDetailV);

            await Ui(() => customers.RefreshCommand.Execute(null));
            // Of the three customers only Bianchi Valvole remains on the backend.
            await Until(() => !customers.ClientiIsLoading && Names(customers).SequenceEqual(new[] { "Bianchi Valvole" }), "gone on the backend");
        }
    }
}
