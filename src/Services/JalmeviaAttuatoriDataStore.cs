/*
 * The actuator store adds two things to the generic "attuatori" store: it sorts cached lists by
 * ordine, and it can do a direct online lookup of a single actuator by article code.
 */
using Newtonsoft.Json;
using Jalmevia.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Jalmevia.Services
{
    public class JalmeviaAttuatoriDataStore : JalmeviaBaseDataStore<Attuatore, int>, IAttuatoreDataStore
    {
        public JalmeviaAttuatoriDataStore() : base("attuatori")
        {

        }


        public override async Task<IEnumerable<Attuatore>> GetItemsAsync(bool forceRefresh = false)
        {
            
            var items = await base.GetItemsAsync(forceRefresh);
            // ToList materialises the sorted sequence, so callers get a fixed list rather than a
            // query that re-sorts on each enumeration.
            return items.OrderBy(x => x.ordine).ToList();
            
        }
        /// <summary>
        /// Calls AssertOnline before any request. The response is read as an object whose Data
        /// property holds a list of actuators, and the first match is returned. An empty list gives
        /// null. The result is not added to the local cache.
        /// </summary>
        public async Task<Attuatore> GetInfo(string codiceValvola)
        {
            AssertOnline();

            var reqUrl = $"{App.BackendUrl}webservice.php?tabella={WsTableName}&codice_articolo={codiceValvola}";
            var json = await Client.GetStringAsync(reqUrl);
            var query = await Task.Run(() => JsonConvert.DeserializeAnonymousType(json,
                new { Data = new List<Attuatore>() }));

            return query.Data.FirstOrDefault();
        }
    }
}
