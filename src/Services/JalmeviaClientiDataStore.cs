/*
 * The client store keeps clients sorted by company name and mirrors every change to the
 * webservicei endpoint before touching the local store. Each write first stamps the record with
 * the current user's id. An insert takes its IDCliente from the server response, so the server
 * must answer before the local add runs. A delete is sent as an update marked Eliminato.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Jalmevia.Models;

namespace Jalmevia.Services
{
    public class JalmeviaClientiDataStore : JalmeviaBaseDataStore<Cliente, int>
	{
		public JalmeviaClientiDataStore() : base("clienti")
		{
			
		}

        public override async Task<IEnumerable<Cliente>> GetItemsAsync(bool forceRefresh = false)
        {
            var items = await base.GetItemsAsync(forceRefresh);
            // InvariantCultureIgnoreCase makes "abc" and "ABC" sort together, whatever the device
            // culture.
            return items.OrderBy(x => x.RagioneSociale, StringComparer.InvariantCultureIgnoreCase).ToList();
        }

        public override async Task<Cliente> AddItemAsync(Cliente item)
        {
            AssertOnline();

            item.IDUtente = App.CurUser.IdUtente;

            // The second ToDictionary argument is false here and true on update and delete.
            var postRes = await PostForInsertOrUpdate<ResponseClienti>($"{App.BackendUrl}webservicei.php?tabella={WsTableName}", item.ToDictionary(App.CurToken.token, false));

            // Without an id from the server the method throws, and nothing is added locally.
            if (!postRes.Id.HasValue)
            {
                throw new Exception("IdCliente not found");
            }

            item.IDCliente = postRes.Id.Value;

            return await base.AddItemAsync(item);
        }

        public override async Task<Cliente> UpdateItemAsync(Cliente item)
        {
            AssertOnline();

            item.IDUtente = App.CurUser.IdUtente;

            await PostForInsertOrUpdate<ResponseClienti>($"{App.BackendUrl}webservicei.php?tabella=clienti", item.ToDictionary(App.CurToken.token, true));

            return await base.UpdateItemAsync(item);
        }

        /// <summary>
        /// Posted as an update with Eliminato, then deleted here.
        /// </summary>
        public override async Task DeleteItemAsync(int id)
        {
            AssertOnline();

            // Expects the id to resolve to a locally known client, because the full record is
            // reposted with only Eliminato changed.
            var item = await GetItemAsync(id);
            item.Eliminato = 1;
            await PostForInsertOrUpdate<ResponseClienti>($"{App.BackendUrl}webservicei.php?tabella=clienti", item.ToDictionary(App.CurToken.token, true));

            await base.DeleteItemAsync(id);
        }
    }
}
