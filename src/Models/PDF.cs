namespace Jalmevia.Models
{
    /// <summary>
    /// Documento di un prodotto nella lingua richiesta, raggruppato per categoria.
    /// </summary>
    public class PDF
    {
        public string nomeFile { get; set; }
        public string categoria { get; set; }
        public string url { get; set; }
    }
}
