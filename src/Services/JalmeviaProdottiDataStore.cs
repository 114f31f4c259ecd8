/*
 * The product store sorts cached products by ordine_categoria and then by ordine within each
 * category. For example, (1,3) comes before (1,5), which comes before (2,1).
 */
using Jalmevia.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Jalmevia.Services
{
    public class JalmeviaProdottiDataStore : JalmeviaBaseDataStore<Prodotto, int>
    {
        public JalmeviaProdottiDataStore() : base("prodotti")
        {

        }

        public override async Task<IEnumerable<Prodotto>> GetItemsAsync(bool forceRefresh = false)
        {

            var items = await base.GetItemsAsync(forceRefresh);
            return items.OrderBy(x => x.ordine_categoria).ThenBy(x => x.ordine).ToList();

        }


    }
}
