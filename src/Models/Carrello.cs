using System;

namespace Jalmevia.Models
{
    /// <summary>
    /// Riga d'ordine: l'articolo (per codice), il suo prezzo e la data di consegna.
    /// </summary>
    public class Carrello
    {
        public int IdOrdine { get; set; }
        public string codice_articolo { get; set; }
        public double PrezzoUnitario { get; set; }
        public double Atex { get; set; }
        public bool UseAtex { get; set; }
        public DateTime DataConsegna { get; set; }
    }
}
