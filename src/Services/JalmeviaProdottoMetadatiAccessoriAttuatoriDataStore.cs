/*
 * Stores product metadata for accessories/actuators, loaded from the
 * "metadati_accessori_attuatori" service and returned sorted by ordine. The server payload is read
 * as a bare JSON array of Fk rows. These are filtered and converted into the stored model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Jalmevia.Models;

namespace Jalmevia.Services
{
    public class JalmeviaProdottoMetadatiAccessoriAttuatoriDataStore : JalmeviaBaseDataStore<ProdottoMetadatiAccessoriAttuatori, int>
    {
        public JalmeviaProdottoMetadatiAccessoriAttuatoriDataStore() 
            : base("metadati_accessori_attuatori")
        {
            this.AcceptNullResponseForLists = true;
        }

        public override async Task<IEnumerable<ProdottoMetadatiAccessoriAttuatori>> GetItemsAsync(bool forceRefresh = false)
        {
            var items = await base.GetItemsAsync(forceRefresh);
            return items.OrderBy(x => x.ordine).ToList();
        }

        protected override async Task<List<ProdottoMetadatiAccessoriAttuatori>> DeserializeList(string json)
        {
            // Reads a plain top-level array, not the Data wrapper that the base DeserializeList
            // expects.
            var result = await Task.Run(() => JsonConvert.DeserializeObject<List<FkProdottoMetadatiAccessoriAttuatori>>(json));

            if (result == null)
            {
                return null;
            }

            // Rows without an idmetadato are dropped. Each remaining row is built through the
            // model's constructor from the Fk row.
            return result
                .Where(x => x.idmetadato.HasValue)
                .Select(x => new ProdottoMetadatiAccessoriAttuatori(x))
                .ToList();
        }
    }
}
