/*
 * Supplies every user-facing text as a read-only property that picks between an Italian and an
 * English string each time it is read, using App.LangIsIT. Nothing is cached, so a language switch
 * affects the next read. Bound views show it only once they are told to re-read, which BaseVM does
 * by raising PropertyChanged with an empty name. BaseVM inherits this class, so every view model
 * exposes these texts for binding, and Ordine creates a fresh instance to describe its state.
 */
using Jalmevia.Models.Enums;

namespace Jalmevia.AppResources
{
    /// <summary>
    /// I testi dell'app, in italiano o in inglese secondo App.LangIsIT al momento della lettura.
    /// I testi Numero* sono formati con un conteggio.
    /// </summary>
    public class Traduzioni
    {
        /// <summary>
        /// App.LangIsIT is true unless CurLang is exactly "EN". So with no language chosen yet
        /// (null), or with any other code, the Italian text is returned.
        /// </summary>
        static string T(string it, string en) => App.LangIsIT ? it : en;

        /// <summary>
        /// Each property below is an expression body that calls T on every get. A binding that read
        /// a text before the language changed keeps the old text until that property is notified
        /// again.
        /// </summary>
        public string SrtConnessioneAssente => T("Connessione internet assente", "No internet connection");
        /// <summary>
        /// LblNuovaRicerca and StrNuovaRicerca return the same pair of texts.
        /// </summary>
        public string LblNuovaRicerca => T("Nuova ricerca", "New search");
        public string StrNuovaRicerca => T("Nuova ricerca", "New search");
        public string StrPosizione => T("Posizione", "Location");
        public string StrContatti => T("Contatti", "Contacts");
        public string LblRicerca => T("Cerca il codice dell'accessorio", "Search the accessory code");
        public string BtnDocumenti => T("Documenti", "Documents");
        public string BtnCestinoOrdini => T("Cestino ordini", "Order trash");
        public string TitoloProdotti => T("Prodotti", "Products");
        public string TitoloDocumenti => T("Documenti", "Documents");
        public string TitoloClienti => T("Clienti", "Customers");
        public string TitoloOrdini => T("Ordini", "Orders");
        public string TitoloRicerca => T("Ricerca", "Search");
        public string TitoloArchivio => T("Archivio", "Archive");
        public string TitoloConfigurazione => T("Configurazione", "Settings");
        public string StrUpdateDb => T("Aggiornamento del catalogo in corso", "Updating the catalogue");
        public string StrTelefono => T("Telefono", "Phone");
        public string StrRiepilogoOrdini => T("Riepilogo ordini", "Orders summary");
        public string StrRagioneSociale => T("Ragione sociale", "Company name");
        public string StrProvincia => T("Provincia", "Province");
        public string StrPIva => T("Partita IVA", "VAT number");
        public string StrNoDocuments => T("Nessun documento disponibile", "No documents available");
        public string StrNazione => T("Nazione", "Country");
        public string StrIndirizzo => T("Indirizzo", "Address");
        public string StrFax => T("Fax", "Fax");
        public string StrEmail => T("E-mail", "E-mail");
        public string StrPassword => T("Password", "Password");
        public string StrElimina => T("Elimina", "Delete");
        public string StrDatiAccount => T("Dati account", "Account details");
        public string StrNomeUtente => T("Nome utente", "User name");
        public string StrUtenteAvanzato => T("Utente avanzato", "Advanced user");
        public string StrCitta => T("Città", "City");
        public string StrCercaPerNomeProdotto => T("Cerca per nome prodotto", "Search by product name");
        public string StrCercaPerCodiceProdotto => T("Cerca per codice prodotto", "Search by product code");
        public string StrCap => T("CAP", "Postcode");
        public string StrCambiaLingua => T("Cambia lingua", "Change language");
        public string StrCFiscale => T("Codice fiscale", "Tax code");
        public string StrBtnPulisci => T("Pulisci", "Clear");
        public string StrAggiungiCliente => T("Aggiungi cliente", "Add customer");
        public string StrAggiornaCatalogo => T("Aggiorna catalogo", "Update catalogue");
        /// <summary>
        /// LogonRichiestoOrdini and StrLoginRichiesto both ask the user to log in. BaseVM shows
        /// StrLoginRichiesto when an article is added to an order while App.CurToken is null.
        /// </summary>
        public string LogonRichiestoOrdini => T("Per gestire clienti e ordini effettua il login", "Log in to manage customers and orders");
        public string LoginButton => T("Login", "Login");
        public string LogoutButton => T("Logout", "Logout");
        public string LblAccessori => T("Accessori", "Accessories");
        /// <summary>
        /// The visible text is Salva/Save, even though the property is named BtnUpdate.
        /// </summary>
        public string BtnUpdate => T("Salva", "Save");
        public string BtnTrova => T("Trova", "Find");
        public string BtnRiprova => T("Riprova", "Retry");
        public string BtnOrdini => T("Ordini", "Orders");
        public string BtnNuovo => T("Nuovo", "New");
        public string BtnInvia => T("Invia", "Send");
        public string BtnMaggioriInfo => T("Maggiori informazioni", "More information");
        public string BtnInsert => T("Inserisci", "Insert");
        public string BtnEdit => T("Modifica", "Edit");
        public string BtnClienti => T("Clienti", "Customers");
        public string BtnCerca => T("Cerca", "Search");
        public string BtnAggiungi => T("Aggiungi", "Add");
        public string ClienteRicercato => T("Cerca cliente", "Search customer");
        public string ProdottoPicker1Label => T("Categoria", "Category");
        public string ProdottoPicker2Label => T("Sottocategoria", "Subcategory");
        public string ProdottoPicker3Label => T("Serie", "Series");
        public string SelezionaData => T("Seleziona la data di consegna", "Select the delivery date");
        public string StrRiapri => T("Riapri", "Reopen");
        /// <summary>
        /// StrCancella and StrAnnulla differ in Italian but both read Cancel in English.
        /// </summary>
        public string StrCancella => T("Cancella", "Cancel");
        public string StrAnnulla => T("Annulla", "Cancel");
        /// <summary>
        /// StrSi and StrNo are the two buttons of the delete-customer confirmation in
        /// BaseVM.EliminaCliente, where only StrSi confirms.
        /// </summary>
        public string StrSi => T("Sì", "Yes");
        public string StrNo => T("No", "No");
        public string LocalStrTrovaArticolo => T("Trova l'articolo", "Find the article");
        public string StrArticoloNonTrovato => T("Articolo non trovato", "Article not found");
        public string StrPrezzo => T("Prezzo", "Price");
        public string StrAggiungiAllOrdine => T("Aggiungi all'ordine", "Add to order");
        public string StrLoginRichiesto => T("Effettua il login per creare ordini", "Log in to create orders");
        /// <summary>
        /// BaseVM shows this when the user is logged in but no stored order is in state Aperto. No
        /// order is created for them.
        /// </summary>
        public string StrNessunOrdineAperto => T("Nessun ordine aperto: creane uno in Ordini", "No open order: create one in Orders");
        public string StrScegliCliente => T("Scegli il cliente", "Choose the customer");
        public string StrPrezziCambiati => T("Alcuni prezzi sono cambiati", "Some prices have changed");
        /// <summary>
        /// BaseVM shows this question with the customer's RagioneSociale as the alert title.
        /// </summary>
        public string StrConfermaElimina => T("Eliminare il cliente?", "Delete the customer?");
        /// <summary>
        /// These are the three state labels that DescStato chooses from, one for each EStatoOrdine
        /// value.
        /// </summary>
        public string StrAperto => T("Aperto", "Open");
        public string StrInviato => T("Inviato", "Sent");
        public string StrAnnullato => T("Annullato", "Cancelled");
        /// <summary>
        /// The Formato* texts are composite format strings with a single {0} placeholder for a
        /// count. Formatting FormatoNumeroProdotti with 12 gives "12 prodotti" in Italian or "12
        /// products" in English.
        /// </summary>
        public string FormatoNumeroProdotti => T("{0} prodotti", "{0} products");
        public string FormatoNumeroPdf => T("{0} documenti", "{0} documents");
        public string FormatoNumeroContatti => T("{0} clienti", "{0} customers");

        /// <summary>
        /// Aperto and Inviato get their own labels, and every other value falls through to
        /// StrAnnullato. A value cast from an undefined number, such as 7, therefore also reads as
        /// cancelled.
        /// </summary>
        public string DescStato(EStatoOrdine stato) =>
            stato == EStatoOrdine.Aperto ? StrAperto : stato == EStatoOrdine.Inviato ? StrInviato : StrAnnullato;
    }
}
