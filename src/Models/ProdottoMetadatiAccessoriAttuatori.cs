/*
 * ProdottoMetadatiAccessoriAttuatori is the stored SQLite row for actuator-accessory metadata,
 * keyed by idmetadato. FkProdottoMetadatiAccessoriAttuatori has the same fields but nullable ids,
 * so it can hold incoming records whose ids may be absent. The converting constructor copies one
 * into the other field by field.
 */
using System;
using SQLite;

namespace Jalmevia.Models
{
    public class ProdottoMetadatiAccessoriAttuatori : BaseWithId<int>
    {
         public override int GetId() => idmetadato;

        [PrimaryKey]
        public int idmetadato { get; set; }

		public int idProdotto { get; set; }
		public string immagine_metadati_it { get; set; }
		public string immagine_metadati_en { get; set; }
		public int? ordine { get; set; }
		public string testo_esteso_metadati_it { get; set; }
		public string testo_esteso_metadati_en { get; set; }
		public DateTime dataora_modifica { get; set; }

        public ProdottoMetadatiAccessoriAttuatori() { }

        /// <summary>
        /// Unwraps the nullable ids with .Value, so a source with a null idmetadato or idProdotto
        /// throws InvalidOperationException. Callers must filter those records out first. ordine
        /// stays nullable and is copied as is.
        /// </summary>
        public ProdottoMetadatiAccessoriAttuatori(FkProdottoMetadatiAccessoriAttuatori meta)
        {
            dataora_modifica = meta.dataora_modifica;
            idmetadato = meta.idmetadato.Value;
            immagine_metadati_en = meta.immagine_metadati_en;
            immagine_metadati_it = meta.immagine_metadati_it;
            testo_esteso_metadati_en = meta.testo_esteso_metadati_en;
            testo_esteso_metadati_it = meta.testo_esteso_metadati_it;
            idProdotto = meta.idProdotto.Value;
            ordine = meta.ordine;
        }
    }

    public class FkProdottoMetadatiAccessoriAttuatori
    {
		public int? idmetadato { get; set; }
		public int? idProdotto { get; set; }
		public string immagine_metadati_it { get; set; }
		public string immagine_metadati_en { get; set; }
		public int? ordine { get; set; }
		public string testo_esteso_metadati_it { get; set; }
		public string testo_esteso_metadati_en { get; set; }
		public DateTime dataora_modifica { get; set; }
    }
}
