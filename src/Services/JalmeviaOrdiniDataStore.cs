/*
 * The order store posts orders to the ordinicarrelli table before saving them locally. It assigns
 * new orders a code, an owner, a start time and the server-issued IdOrdine, then passes that id on
 * to each cart in the order. Updates of orders that have no code yet go through the insert path.
 * Listing orders fills in each client's company name from the client store and sorts by
 * CodiceOrdine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalmevia.Models;

namespace Jalmevia.Services
{
    public class JalmeviaOrdiniDataStore : JalmeviaBaseDataStore<Ordine, int>
    {
        public JalmeviaOrdiniDataStore() : base("ordini")
        {

        }

        public override async Task<Ordine> AddItemAsync(Ordine item)
        {
            AssertOnline();

            // The "N" format gives 32 hex digits with no hyphens. UpdateItemAsync treats a blank
            // code as the sign that an order has not been inserted yet.
            item.CodiceOrdine = Guid.NewGuid().ToString("N");
            item.IDUtente = App.CurUser.IdUtente;
            // DateTime.Now is device local time, not UTC.
            item.DataInizio = DateTime.Now;

            var postRes = await PostForInsertOrUpdate<ResponseOrdini>($"{App.BackendUrl}webservicei.php?tabella=ordinicarrelli", item.ToDictionary());

            // A missing id and an id of 0 are both rejected, so a zero id never reaches the local
            // store.
            if ((postRes.IDOrdine ?? 0) == 0)
            {
                throw new Exception("IDOrdine not found");
            }

            item.IdOrdine = postRes.IDOrdine.Value;

            // Carts must carry the new IdOrdine before the local add, so they are linked to the
            // stored order. A null carrelli collection throws here.
            foreach (var cart in item.carrelli)
            {
                cart.IdOrdine = item.IdOrdine;
            }


            return await base.AddItemAsync(item);
        }

        public override async Task<Ordine> UpdateItemAsync(Ordine item)
        {
            AssertOnline();

            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            item.IDUtente = App.CurUser.IdUtente;

            // Routing blank-code orders to AddItemAsync means an unsaved order is inserted rather
            // than updated. AddItemAsync then generates a fresh code and start time.
            if (string.IsNullOrWhiteSpace(item.CodiceOrdine))
            {
                return await AddItemAsync(item);
            }

            await PostForInsertOrUpdate<ResponseOrdini>($"{App.BackendUrl}webservicei.php?tabella=ordinicarrelli", item.ToDictionary());

            return await base.UpdateItemAsync(item);
        }

        public override async Task<IEnumerable<Ordine>> GetItemsAsync(bool forceRefresh = false)
        {

            var items = await base.GetItemsAsync(forceRefresh);

            // Uses the client store without forcing a refresh, so names come from its current
            // cached data. An order whose IdCliente matches no client keeps its existing
            // ClienteRagSoc.
            var clienti = await DataStore.Clienti.GetItemsAsync(false);
            foreach (var item in items)
            {
                var cliente = clienti.FirstOrDefault(x => x.IDCliente == item.IdCliente);
                if (cliente != null)
                {
                    item.ClienteRagSoc = cliente.RagioneSociale;
                }
            }

            return items.OrderBy(x => x.CodiceOrdine).ToList();

        }
    }
}
