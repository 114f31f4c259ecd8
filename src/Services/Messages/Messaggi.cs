namespace Jalmevia.Services.Messages
{
    /// <summary>
    /// Nomi dei messaggi scambiati con MessagingCenter.
    /// </summary>
    public static class Messaggi
    {
        /// <summary>
        /// Inviato dall'App quando l'utente entra o esce.
        /// </summary>
        public const string LoginCambiato = nameof(LoginCambiato);

        /// <summary>
        /// Inviato con il cliente appena inserito, modificato o eliminato.
        /// </summary>
        public const string ClienteSalvato = nameof(ClienteSalvato);
    }
}
