/*
 * Supplies four fixed metadata entries, through the GetMockItems override of MockBaseDataStore, in
 * place of server data. Each entry pairs Italian and English image and text values with an ordine
 * position. Entries with idmetadato 1 and 4 share ordine 1, so any sort by ordine leaves those two
 * tied.
 */
using System.Collections.Generic;
using Jalmevia.Models;

namespace Jalmevia.Services
{
    public class MockProdottoMetadatiAccessoriAttuatoriDataStore : MockBaseDataStore<ProdottoMetadatiAccessoriAttuatori, int>
    {
        /// <summary>
        /// Returns a new array on each call, in the order idmetadato 1, 4, 2, 3. This is not sorted
        /// by idmetadato.
        /// </summary>
        protected override IEnumerable<ProdottoMetadatiAccessoriAttuatori> GetMockItems()
        {
            return new ProdottoMetadatiAccessoriAttuatori[]
            {
                new ProdottoMetadatiAccessoriAttuatori {
                    // Entries 1 and 4 share identical English text and images and differ only in
                    // the Italian extended text.
                    idmetadato = 1,
                    immagine_metadati_en = "https://picsum.photos/50/50?image=35",
                    immagine_metadati_it = "https://picsum.photos/50/50?image=40",
                    ordine = 1,
                    testo_esteso_metadati_en = "Inglese Descrizione completa delle caratterisctiche del prodotto 1",
                    testo_esteso_metadati_it = "Descrizione completa delle caratterisctiche del prodotto 1"
                },
                new ProdottoMetadatiAccessoriAttuatori {
                    idmetadato = 4,
                    immagine_metadati_en = "https://picsum.photos/50/50?image=35",
                    immagine_metadati_it = "https://picsum.photos/50/50?image=40",
                    ordine = 1,
                    testo_esteso_metadati_en = "Inglese Descrizione completa delle caratterisctiche del prodotto 1",
                    testo_esteso_metadati_it = "Nuovo testo esteso"
                },
                new ProdottoMetadatiAccessoriAttuatori {
                    idmetadato = 2,
                    immagine_metadati_en = "https://picsum.photos/50/50?image=45",
                    immagine_metadati_it = "https://picsum.photos/50/50?image=50",
                    ordine = 2,
                    testo_esteso_metadati_en = "Inglese Descrizione completa dei benefit del prodotto 1",
                    testo_esteso_metadati_it = "Italiano Descrizione completa dei benefit del prodotto 1"
                },
                new ProdottoMetadatiAccessoriAttuatori {
                    idmetadato = 3,
                    immagine_metadati_en = "https://picsum.photos/50/50?image=55",
                    immagine_metadati_it = "https://picsum.photos/50/50?image=60",
                    ordine = 3,
                    testo_esteso_metadati_en = "Inglese Descrizione dei materiali del prodotto 2",
                    testo_esteso_metadati_it = "Descrizione dei materiali del prodotto 2"
                },
             };
        }
    }
}
