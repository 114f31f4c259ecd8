/*
 * Seeds the in-memory base store with three fixed metadata groups for product 1, each with an
 * Italian and an English name and an ordine of 1, 2 or 3. All three entries share idgruppometadato
 * 1, so the grouping id does not tell them apart.
 */
using System.Collections.Generic;
using Jalmevia.Models;

namespace Jalmevia.Services
{
	/// <summary>
	/// Fornisce l'accesso ai dati dei Gruppi Metadati del prodotto.
	/// </summary>
	public class MockProdottoGruppiMetadatiDataStore : MockBaseDataStore<ProdottoGruppiMetadati, string>
    {
		protected override IEnumerable<ProdottoGruppiMetadati> GetMockItems()
		{
            // The base constructor adds each element of this array to its list, in array order.
            return new ProdottoGruppiMetadati[]
            {
                new ProdottoGruppiMetadati() { idgruppometadato = 1, idprodotto = 1, gruppo_metadati_it = "Benefits", gruppo_metadati_en = "Benefits", ordine = 1},
                new ProdottoGruppiMetadati() { idgruppometadato = 1, idprodotto = 1, gruppo_metadati_it = "Dimensioni", gruppo_metadati_en = "Dimensions", ordine = 2},
                new ProdottoGruppiMetadati() { idgruppometadato = 1, idprodotto = 1, gruppo_metadati_it = "Materiali", gruppo_metadati_en = "MAterials", ordine = 3}
            };                        
        }
	}
}
