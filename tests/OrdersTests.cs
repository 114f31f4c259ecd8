/*
 * Exercises the orders pages and checks each action against the backend, which OnBackend reads
 * straight over HTTP rather than through the app. Tests open the list with OpenOrders, act through
 * row context actions, dialog answers and the date selector, then poll the backend until the
 * change appears. ContextActionsEnabled reads the enabled state of every row's actions on the
 * orders page shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Jalmevia.Models;
using Jalmevia.Models.Enums;
using Jalmevia.ViewModels;
using Newtonsoft.Json;
using Jalmevia.Views;
using Xamarin.Forms;
using Xunit;

namespace Jalmevia.Tests
{
    public class OrdersTests : AppTest
    {
        async Task<OrdersVM> OpenOrders()
        {
            await OpenArchive("ORDINI");
            var orders = await ShownVM<OrdersV, OrdersVM>();
            // Waits for loading to end, so Ordini holds the full list.
            await Until(() => !orders.IsRunning, "orders");
            return orders;
        }

        async Task<Ordine> OnBackend(string codice)
        {
            // Uses the logged-in test user's token; the web service wraps the rows in a Data
            // property.
            var json = await new HttpClient().GetStringAsync($"{Url}webservice.php?tabella=ordini&token=tok-mario");
            // Single throws when the code is missing or repeated, so each lookup also checks the
            // order exists exactly once.
            return JsonConvert.DeserializeAnonymousType(json, new { Data = new List<Ordine>() }).Data.Single(x => x.CodiceOrdine == codice);
        }

        /// <summary>Whether each context action of each row of the orders page shown is enabled.</summary>
        async Task<List<bool>> ContextActionsEnabled()
        {
            // Context actions live on the list's templated cells, which are read on the UI thread.
            var list = (await Shown<OrdersV>()).FindByName<ListView>("ListaOrdini");
            return await Ui(() => ((ITemplatedItemsView<Cell>)list).TemplatedItems.SelectMany(x => x.ContextActions).Select(x => x.IsEnabled).ToList());
        }

        [Fact]
        public async Task OrdersAreListedCreatedReopenedWithTodaysPricesAndCancelledToTheTrash()
        {
            var orders = await OpenOrders();
            // Searching "beta" then matches "Beta Impianti Spa", so the filter ignores case.
            Assert.Equal(new[] { ("Acme Srl", "Aperto"), ("Beta Impianti Spa", "Inviato") }, orders.Ordini.Select(x => (x.ClienteRagSoc, x.DescStato)));
            await Ui(() => orders.SearchText = "beta");
            Assert.Equal("A0002", orders.Ordini.Single().CodiceOrdine);
            await Ui(() => orders.SearchText = "");

            await Tap("Nuovo");
            // Picks the customer in the prompt; the new order must be open on the backend.
            await Answer("Bianchi Valvole");
            await Until(() => orders.Ordini.Count == 3, "new order");
            var nuovo = orders.Ordini.Single(x => x.ClienteRagSoc == "Bianchi Valvole");
            Assert.Equal(EStatoOrdine.Aperto, (await OnBackend(nuovo.CodiceOrdine)).Stato);

            // Three orders with two actions each, all enabled while none is cancelled.
            Assert.Equal(Enumerable.Repeat(true, 6), await ContextActionsEnabled());
            await Tap("Beta Impianti Spa>Riapri");
            // Reopening a sent order warns that prices changed, and the backend line then carries
            // the current unit price 48.0.
            Assert.Contains("Alcuni prezzi sono cambiati", await Answer("OK"));
            var reopened = await OnBackend("A0002");
            Assert.Equal((EStatoOrdine.Aperto, 48.0), (reopened.Stato, reopened.carrelli[0].PrezzoUnitario));

            await Tap("Beta Impianti Spa>Cancella");
            await Until(() => orders.Ordini.All(x => x.CodiceOrdine != "A0002"), "cancelled");
            await Tap("CESTINO ORDINI");
            var trash = await ShownVM<OrdersV, OrdersVM>();
            await Until(() => trash.Ordini?.Count == 2, "trash");
            Assert.True(trash.SoloCestinati);
            Assert.All(trash.Ordini, x => Assert.Equal(EStatoOrdine.Annullato, x.Stato));
            // Two cancelled orders, so all four of their actions are disabled.
            Assert.Equal(Enumerable.Repeat(false, 4), await ContextActionsEnabled());
        }

        [Fact]
        public async Task TheOrderPageChangesALinesDeliveryDateAndSendsTheOrder()
        {
            var orders = await OpenOrders();
            await Ui(() => orders.OrdineSelected = orders.Ordini.Single(x => x.CodiceOrdine == "A0001"));
            var order = await ShownVM<OrdineDetailV, OrdineDetailVM>();
            var date = DateTime.Today.AddDays(30);

            await Ui(() => order.CarrelloSelected = order.Carrelli[0]);
            // A date chosen and then cancelled must not reach the backend; the later Ok sets the
            // date 30 days ahead.
            await Ui(async () => (await Shown<DateSelectorV>()).DataConsegna = DateTime.Today.AddDays(9));
            await Tap("Cancel");
            await Shown<OrdineDetailV>();
            await Ui(() => order.CarrelloSelected = order.Carrelli[0]);
            await Ui(async () => (await Shown<DateSelectorV>()).DataConsegna = date);
            await Tap("Ok");
            await Until(async () => (await OnBackend("A0001")).carrelli[0].DataConsegna == date, "date changed");

            await Tap("Invia");
            await Until(() => order.CurOrdine.Stato == EStatoOrdine.Inviato && !order.IsRunning, "sent");
            var sent = await OnBackend("A0001");
            // Sending keeps the line's delivery date.
            Assert.Equal((EStatoOrdine.Inviato, date), (sent.Stato, sent.carrelli[0].DataConsegna));
        }

        [Fact]
        public async Task AFoundArticleIsAddedToTheOpenOrderWithItsPriceAndDeliveryDate()
        {
            await StartInItalian();
            await Tap("Cerca per codice prodotto=AP40-DA");
            await Answer("Aggiungi all'ordine");
            // Logged out, adding asks to log in and adds nothing.
            Assert.Contains("Effettua il login", await Answer("OK"));

            await Login();
            await Tap("Cerca per codice prodotto=AP40-DA");
            await Answer("Aggiungi all'ordine");
            await Shown<DateSelectorV>();
            await Tap("Cancel");
            await Tap("Cerca per codice prodotto=AP40-DA");
            await Answer("Aggiungi all'ordine");
            await Shown<DateSelectorV>();
            await Tap("Ok");
            // Two lines after a Cancel and an Ok show that only Ok added one.
            await Until(async () => (await OnBackend("A0001")).carrelli.Count == 2, "line added");
            var line = (await OnBackend("A0001")).carrelli[1];
            // The new line takes the article's price and Atex and today's date.
            Assert.Equal(("AP40-DA", 180.0, 15.0, DateTime.Today), (line.codice_articolo, line.PrezzoUnitario, line.Atex, line.DataConsegna));
        }
    }
}
