using System.Collections.Generic;
using System.Threading.Tasks;
using Jalmevia.Models;

namespace Jalmevia.Services
{
    public class JalmeviaUtentiDataStore : JalmeviaBaseDataStore<Utente, int>
    {
        public JalmeviaUtentiDataStore() : base("utenti")
        {
        }

        /// <summary>
        /// Verifica email e password sul web service; in caso di errore solleva un'eccezione con
        /// il messaggio del server nella lingua corrente.
        /// </summary>
        public async Task<Token> Login(string email, string password)
        {
            AssertOnline();
            return await PostForInsertOrUpdate<Token>($"{App.BackendUrl}webservicelogin.php", new Dictionary<string, string>
            {
                { "email", email },
                { "password", password },
            });
        }
    }
}
