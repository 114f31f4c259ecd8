/*
 * Catalogue category stored in SQLite with idcategoria as its key. Categories form a tree through
 * idcategoria_padre.
 */
using System;
using SQLite;

namespace Jalmevia.Models
{
    /// <summary>
    /// Categoria del catalogo; quelle di primo livello hanno idcategoria_padre 0.
    /// </summary>
    public class Categoria : BaseWithId<int>
    {
        public override int GetId() => idcategoria;

        [PrimaryKey]
        public int idcategoria { get; set; }
        public int idcategoria_padre { get; set; }
        public string nome_categoria_it { get; set; }
        public string nome_categoria_en { get; set; }
        public int ordine { get; set; }
        public DateTime dataora_modifica { get; set; }

        /// <summary>
        /// Not stored. Returns the English name only when CurLang is "EN", and the Italian name
        /// otherwise.
        /// </summary>
        [Ignore]
        public string Nome => App.LangIsIT ? nome_categoria_it : nome_categoria_en;
    }
}
