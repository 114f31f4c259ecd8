/*
 * Utente is a user record keyed by IdUtente, which can be filled from the fields of a Token.
 */
namespace Jalmevia.Models
{
    public class Utente : BaseWithId<int>
	{
		public override int GetId() => IdUtente;
		public int IdUtente { get; set; }
		public string NomeUtente { get; set; }
		public string Email { get; set; }
		public bool Avanzato { get; set; }

        public Utente()
        {
        }

        public Utente(Token token)
        {
            Email = token.email_utente;
            IdUtente = token.IDUtente;
            NomeUtente = token.NomeUtente;
            // Only the exact value 1 makes the user advanced; any other number, including 2, gives
            // false.
            Avanzato = token.UtenteAvanzato == 1;
        }
    }
}
