/*
 * Reads the accessory/actuator rows from the shared local store for the "accessoriattuatori" web
 * service table and returns them sorted by ordine. The rows can be narrowed to one product or to
 * one product and code. A single row can also be looked up by article code directly on the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Jalmevia.Models;

namespace Jalmevia.Services
{
    public class JalmeviaAccessoriAttuatoriDataStore : JalmeviaBaseDataStore<AccessorioAttuatore, int>, IAccessorioAttuatoreDataStore
    {
        public JalmeviaAccessoriAttuatoriDataStore() 
            : base("accessoriattuatori")
        {
        }

        public override async Task<IEnumerable<AccessorioAttuatore>> GetItemsAsync(bool forceRefresh = false)
        {
            var items = await base.GetItemsAsync(forceRefresh);
            return items.OrderBy(x => x.ordine).ToList();
        }

        /// <summary>
        /// Goes straight to the server and skips the local table. It throws when offline. If the
        /// response's Data list is empty, FirstOrDefault returns null.
        /// </summary>
        public async Task<AccessorioAttuatore> GetInfo(string codice)
        {
            AssertOnline();
            var url = App.BackendUrl + "webservice.php?tabella=" + WsTableName + "&codice_articolo=" + codice;

            var json = await Client.GetStringAsync(url);

            var result = await Task.Run(() => JsonConvert
                .DeserializeAnonymousType(json, new { Data = new List<AccessorioAttuatore>() }).Data);

            return result.FirstOrDefault();
        }

        public async Task<IEnumerable<AccessorioAttuatore>> GetItemsAsync(int productId, bool forceRefresh = false)
        {
            var items = await base.GetItemsAsync(forceRefresh);

            return items
                .Where(x => x.idprodotto == productId)
                .OrderBy(x => x.ordine)
                .ToList();
        }

        public async Task<IEnumerable<AccessorioAttuatore>> GetItemsAsyncByCode(int productId, string code, bool forceRefresh = false)
        {
            // Appending "" turns a null code into an empty string before trimming. With the
            // OrdinalIgnoreCase comparison below, " ab12 " matches a stored "AB12".
            code = (code + "").Trim();
            var items = await base.GetItemsAsync(forceRefresh);

            return items
                .Where(x => x.idprodotto == productId && string.Equals(x.codice_articolo, code, StringComparison.OrdinalIgnoreCase))
                .OrderBy(x => x.ordine)
                .ToList();
        }
    }
}
