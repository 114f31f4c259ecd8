/*
 * Category store built on the base store with the name "categorie", returning its items sorted by
 * ordine.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalmevia.Models;

namespace Jalmevia.Services
{
    public class JalmeviaCategorieDataStore : JalmeviaBaseDataStore<Categoria, int>
    {
        public JalmeviaCategorieDataStore() : base("categorie")
        {
        }

        public override async Task<IEnumerable<Categoria>> GetItemsAsync(bool forceRefresh = false)
        {
            var items = await base.GetItemsAsync(forceRefresh);
            // OrderBy is stable, so categories with equal ordine keep the base store's order;
            // ToList materializes the sorted sequence once.
            return items.OrderBy(x => x.ordine).ToList();
        }
    }
}
