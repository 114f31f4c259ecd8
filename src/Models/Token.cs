namespace Jalmevia.Models
{
    /// <summary>
    /// Risposta del login: il token da passare al web service e i dati dell'utente.
    /// </summary>
    public class Token : ResponseBase
    {
        public string token { get; set; }
        public int IDUtente { get; set; }
        public string NomeUtente { get; set; }
        public string email_utente { get; set; }
        public int UtenteAvanzato { get; set; }
    }
}
