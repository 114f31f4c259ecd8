namespace Jalmevia.Models
{
    /// <summary>
    /// Costituisce la base dei gruppi metadati jalmevia
    /// </summary>
    public class ProdottoGruppiMetadati : BaseWithId<string>
    {
        /// <summary>
        /// Not the key: the sample data reuses the same value for several groups.
        /// </summary>
        public int idgruppometadato { get; set; }

        public int idprodotto { get; set; }

        public string gruppo_metadati_it { get; set; }

        public string gruppo_metadati_en { get; set; }

        /// <summary>
        /// Nullable, so a group may have no position in the ordering.
        /// </summary>
        public int? ordine { get; set; }        
    }
}
