using System;
using SQLite;

namespace Jalmevia.Models
{
    /// <summary>
    /// Articolo di un prodotto; valore1 ... valore5 sono i suoi valori per gli attributi del prodotto.
    /// </summary>
    public class Attuatore : Articolo
    {
        public override int GetId() => idattuatore;

        [PrimaryKey]
        public int idattuatore { get; set; }
        public int idprodotto { get; set; }
        public int ordine { get; set; }
        public string valore1 { get; set; }
        public string valore2 { get; set; }
        public string valore3 { get; set; }
        public string valore4 { get; set; }
        public string valore5 { get; set; }
        public DateTime dataora_modifica { get; set; }

        public string Valore(int n) => new[] { valore1, valore2, valore3, valore4, valore5 }[n - 1];
    }
}
