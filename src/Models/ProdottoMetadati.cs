using System;
using SQLite;

namespace Jalmevia.Models
{
    /// <summary>
    /// Testo e immagine di un gruppo di metadati di un prodotto; ogni riga porta il suo gruppo.
    /// </summary>
    public class ProdottoMetadati : BaseWithId<int>
    {
        public override int GetId() => idmetadato;

        [PrimaryKey]
        public int idmetadato { get; set; }
        public int idprodotto { get; set; }
        public int idgruppometadato { get; set; }
        public string gruppo_metadati_it { get; set; }
        public string gruppo_metadati_en { get; set; }
        public string immagine_metadati_it { get; set; }
        public string immagine_metadati_en { get; set; }
        public int? ordine { get; set; }
        public string testo_esteso_metadati_it { get; set; }
        public string testo_esteso_metadati_en { get; set; }
        public DateTime dataora_modifica { get; set; }

        public ProdottoMetadati() { }

        /// <summary>
        /// idmetadato, idgruppometadato e idprodotto sono letti con .Value: filtrare prima le
        /// righe che non li hanno.
        /// </summary>
        public ProdottoMetadati(FkProdottoMetadati meta)
        {
            idmetadato = meta.idmetadato.Value;
            idprodotto = meta.idprodotto.Value;
            idgruppometadato = meta.idgruppometadato.Value;
            gruppo_metadati_it = meta.gruppo_metadati_it;
            gruppo_metadati_en = meta.gruppo_metadati_en;
            immagine_metadati_it = meta.immagine_metadati_it;
            immagine_metadati_en = meta.immagine_metadati_en;
            ordine = meta.ordine;
            testo_esteso_metadati_it = meta.testo_esteso_metadati_it;
            testo_esteso_metadati_en = meta.testo_esteso_metadati_en;
            dataora_modifica = meta.dataora_modifica;
        }
    }

    /// <summary>
    /// Copia con campi nullable del JSON del server, per scartare le righe incomplete.
    /// </summary>
    public class FkProdottoMetadati
    {
        public int? idmetadato { get; set; }
        public int? idprodotto { get; set; }
        public int? idgruppometadato { get; set; }
        public string gruppo_metadati_it { get; set; }
        public string gruppo_metadati_en { get; set; }
        public string immagine_metadati_it { get; set; }
        public string immagine_metadati_en { get; set; }
        public int? ordine { get; set; }
        public string testo_esteso_metadati_it { get; set; }
        public string testo_esteso_metadati_en { get; set; }
        public DateTime dataora_modifica { get; set; }
    }
}
