using System;
using SQLite;

namespace Jalmevia.Models
{
    public class Prodotto : BaseWithId<int>
    {
        public override int GetId() => idprodotto;

        [PrimaryKey]
        public int idprodotto { get; set; }
        public int idcategoria { get; set; }
        public string nome_prodotto_it { get; set; }
        public string nome_prodotto_en { get; set; }
        public int ordine { get; set; }
        public int ordine_categoria { get; set; }

        /// <summary>
        /// 1 quando il prodotto è un accessorio: i suoi articoli sono accessori attuatori.
        /// </summary>
        public int accessorio_attuatore { get; set; }

        /// <summary>
        /// Categoria che raccoglie gli accessori del prodotto, se ne ha.
        /// </summary>
        public int? idcategoria_accessori { get; set; }

        // Nomi degli attributi con cui si scelgono gli articoli (valore1 ... valore5 dell'articolo).
        public string attributo1_it { get; set; }
        public string attributo1_en { get; set; }
        public string attributo2_it { get; set; }
        public string attributo2_en { get; set; }
        public string attributo3_it { get; set; }
        public string attributo3_en { get; set; }
        public string attributo4_it { get; set; }
        public string attributo4_en { get; set; }
        public string attributo5_it { get; set; }
        public string attributo5_en { get; set; }

        public string immagine_placeholder { get; set; }
        public DateTime dataora_modifica { get; set; }

        [Ignore]
        public string immagine_placeholder_Small => $"{App.ImgBaseImageUrlWR}200x200x{immagine_placeholder}";

        [Ignore]
        public string Nome => App.LangIsIT ? nome_prodotto_it : nome_prodotto_en;

        /// <summary>
        /// Nome dell'attributo n (da 1 a 5) nella lingua corrente.
        /// </summary>
        public string Attributo(int n) => (App.LangIsIT
            ? new[] { attributo1_it, attributo2_it, attributo3_it, attributo4_it, attributo5_it }
            : new[] { attributo1_en, attributo2_en, attributo3_en, attributo4_en, attributo5_en })[n - 1];
    }
}
