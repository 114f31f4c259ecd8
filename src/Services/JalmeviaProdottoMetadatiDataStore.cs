/*
 * The metadata store deserialises the server's raw records, drops any record lacking a group id or
 * a metadato id, converts the rest, and returns them sorted by ordine. A null list response is
 * allowed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Jalmevia.Models;

namespace Jalmevia.Services
{
    public class JalmeviaProdottoMetadatiDataStore : JalmeviaBaseDataStore<ProdottoMetadati, int>
    {
        public JalmeviaProdottoMetadatiDataStore() : base("metadati")
        {
            AcceptNullResponseForLists = true;
        }

        public override async Task<IEnumerable<ProdottoMetadati>> GetItemsAsync(bool forceRefresh = false)
        {

            var items = await base.GetItemsAsync(forceRefresh);
            return items.OrderBy(x => x.ordine).ToList();

        }

        /// <summary>
        /// If the JSON is the literal null, meta is null and null is returned, matching
        /// AcceptNullResponseForLists. Filtering before the conversion keeps records with missing
        /// ids out of the ProdottoMetadati constructor.
        /// </summary>
        protected override async Task<List<ProdottoMetadati>> DeserializeList(string json)
        {
            var meta = await Task.Run(() => JsonConvert.DeserializeObject<List<FkProdottoMetadati>>(json));
            return meta?.Where(x => x.idgruppometadato.HasValue && x.idmetadato.HasValue)
                .Select(x => new ProdottoMetadati(x)).ToList();
        }
    }
}
