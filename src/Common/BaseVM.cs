/*
 * Shared base for the view models. It holds the page and navigation that a view assigns, busy and
 * error flags for bindings, and login-dependent texts. It also has helpers that turn a catalogue
 * article into an order row or delete a customer. Each instance subscribes to LoginCambiato in its
 * constructor and stays subscribed until Dispose runs. Adding an article goes through
 * MostraArticolo, AggiungiAllOrdine and ScegliDataConsegna, and the row is saved only after the
 * date page closes with Ok. CurPage and Navigation must be set before any helper that shows an
 * alert or pushes a page.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Jalmevia.AppResources;
using Jalmevia.Models;
using Jalmevia.Models.Enums;
using Jalmevia.Services;
using Jalmevia.Services.Messages;
using Jalmevia.Views;
using Xamarin.Forms;

namespace Jalmevia.Common
{
    /// <summary>
    /// Base di tutti i view model: la pagina e la sua navigazione, lo stato di esecuzione e di
    /// errore, l'accesso dell'utente e tutti i testi tradotti (ereditati da Traduzioni).
    /// </summary>
    public class BaseVM : Traduzioni, INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Page CurPage { get; set; }

        public INavigation Navigation { get; set; }

        /// <summary>
        /// Looked up through DependencyService on each access rather than kept in a field.
        /// </summary>
        protected IJalmeviaDataStore DataStore => DependencyService.Get<IJalmeviaDataStore>();

        bool isRunning;
        public bool IsRunning
        {
            get => isRunning;
            set => SetProperty(ref isRunning, value);
        }

        bool errore;
        public bool Errore
        {
            get => errore;
            set => SetProperty(ref errore, value);
        }

        string erroreTxt;
        public string ErroreTxt
        {
            get => erroreTxt;
            set => SetProperty(ref erroreTxt, value);
        }

        string curTitle;
        public string CurTitle
        {
            get => curTitle;
            set => SetProperty(ref curTitle, value);
        }

        /// <summary>
        /// Reads App.CurToken directly, so it changes without any notification of its own. The
        /// LoginCambiato subscription in the constructor is what makes bindings re-read it,
        /// together with LoginOrLogOutActionText.
        /// </summary>
        public bool IsLoggedIn => App.CurToken != null;

        public string LoginOrLogOutActionText => IsLoggedIn ? LogoutButton : LoginButton;

        public bool LangIsIT => App.LangIsIT;

        public RelayCommand LoginOrLogoutCommand { get; }

        public RelayCommand NuovaRicercaCommand { get; }

        public BaseVM()
        {
            LoginOrLogoutCommand = new RelayCommand(_ => App.CurrentApp.LoginOrLogout());
            // Opens the Search tab with a fresh SearchV as its new root, popping every page above
            // it, with animation.
            NuovaRicercaCommand = new RelayCommand(async _ => await App.CurrentApp.GoToTab(EPages.Search, new SearchV(), true, true, true));
            // Entrando o uscendo cambiano IsLoggedIn e i testi che ne dipendono: si rilegge tutto.
            MessagingCenter.Subscribe<App>(this, Messaggi.LoginCambiato, _ => OnPropertyChanged(string.Empty));
        }

        /// <summary>
        /// With an empty name, as the LoginCambiato handler passes, Xamarin.Forms bindings re-read
        /// every property of the view model.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// Assigns the value and raises PropertyChanged every time, even when the value is
        /// unchanged. The property name comes from CallerMemberName.
        /// </summary>
        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Esegue l'azione con IsRunning acceso; un errore è mostrato con Errore ed ErroreTxt.
        /// </summary>
        protected async Task Esegui(Func<Task> azione)
        {
            // The old error is cleared before running, so a retry that succeeds hides the previous
            // message.
            IsRunning = true;
            Errore = false;
            ErroreTxt = null;
            try
            {
                await azione();
            }
            catch (Exception ex)
            {
                // Only the message is kept and the exception is not rethrown, so callers awaiting
                // Esegui never see it. The text is set before the flag, so a view that appears
                // when Errore turns true already has it.
                ErroreTxt = ex.Message;
                Errore = true;
            }
            finally
            {
                // Runs whether azione succeeds or throws, so IsRunning is switched off in both
                // cases.
                IsRunning = false;
            }
        }

        /// <summary>
        /// Shows an alert with no title and a single OK button on CurPage, which must not be null.
        /// </summary>
        protected Task Avviso(string testo) => CurPage.DisplayAlert(null, testo, "OK");

        /// <summary>
        /// Mostra codice e prezzo dell'articolo; chi lo vuole lo aggiunge all'ordine aperto.
        /// </summary>
        protected async Task MostraArticolo(Articolo articolo)
        {
            // DisplayAlert returns true only for the first button, StrAggiungiAllOrdine; OK
            // returns false and nothing is added. The price is shown with two decimals, so 12.5
            // appears as 12.50, using the current culture's separator.
            if (await CurPage.DisplayAlert(articolo.codice_articolo, $"{StrPrezzo}: {articolo.Prezzo:0.00}", StrAggiungiAllOrdine, "OK"))
            {
                await AggiungiAllOrdine(articolo);
            }
        }

        async Task AggiungiAllOrdine(Articolo articolo)
        {
            if (!IsLoggedIn)
            {
                await Avviso(StrLoginRichiesto);
                return;
            }

            // L'ordine aperto è l'ultimo creato tra quelli aperti.
            var ordine = (await DataStore.Ordini.GetItemsAsync())
                .Where(x => x.Stato == EStatoOrdine.Aperto)
                .OrderByDescending(x => x.DataInizio)
                .FirstOrDefault();
            // If no open order exists, the user gets a message and no order is created on their
            // behalf.
            if (ordine == null)
            {
                await Avviso(StrNessunOrdineAperto);
                return;
            }

            // The row links to the order by IdOrdine and to the article by its code. The row is
            // handed to articolo.LoadPrezzi before the date page opens.
            var carrello = new Carrello { IdOrdine = ordine.IdOrdine, codice_articolo = articolo.codice_articolo };
            articolo.LoadPrezzi(carrello);
            // Only if a date is confirmed is the row appended to ordine.carrelli and the whole
            // order sent through UpdateItemAsync. Cancelling the date page leaves the order
            // unchanged.
            await ScegliDataConsegna(carrello, async () =>
            {
                ordine.carrelli.Add(carrello);
                await DataStore.Ordini.UpdateItemAsync(ordine);
            });
        }

        /// <summary>
        /// Apre DateSelectorV per la riga; solo con Ok, chiusa la pagina, esegue salva.
        /// </summary>
        protected async Task ScegliDataConsegna(Carrello carrello, Func<Task> salva)
        {
            // The page starts from the row's DataConsegna, but never earlier than today. A new row
            // whose DataConsegna is still the default DateTime opens on today.
            var selettore = new DateSelectorV
            {
                CurCarrello = carrello,
                DataConsegna = carrello.DataConsegna < DateTime.Today ? DateTime.Today : carrello.DataConsegna
            };
            // Disappearing fires however the page closes, so OkCommandClicked decides whether to
            // save. The handler runs after ScegliDataConsegna has returned, so a failure in salva
            // is shown as an alert instead of reaching the caller.
            selettore.Disappearing += async (sender, e) =>
            {
                if (!selettore.OkCommandClicked) return;
                try
                {
                    await salva();
                }
                catch (Exception ex)
                {
                    await Avviso(ex.Message);
                }
            };
            // Returns as soon as the modal page is shown, not when the user finishes; saving
            // happens later in the Disappearing handler.
            await Navigation.PushModalAsync(selettore);
        }

        /// <summary>
        /// Chiesta conferma, elimina il cliente qui e sul web service; false se non è eliminato.
        /// </summary>
        protected async Task<bool> EliminaCliente(Cliente cliente)
        {
            // Returns false straight away unless the user picks StrSi.
            if (!await CurPage.DisplayAlert(cliente.RagioneSociale, StrConfermaElimina, StrSi, StrNo))
                return false;
            try
            {
                // If the delete throws, its message is shown, false is returned and ClienteSalvato
                // is not sent.
                await DataStore.Clienti.DeleteItemAsync(cliente.IDCliente);
            }
            catch (Exception ex)
            {
                await Avviso(ex.Message);
                return false;
            }
            // The sender type is inferred as BaseVM, so only subscribers registered for BaseVM
            // senders receive this message.
            MessagingCenter.Send(this, Messaggi.ClienteSalvato);
            return true;
        }

        /// <summary>
        /// Virtual, so derived view models can release their own resources. An override has to call
        /// this base method, or the LoginCambiato subscription stays in place.
        /// </summary>
        public virtual void Dispose()
        {
            MessagingCenter.Unsubscribe<App>(this, Messaggi.LoginCambiato);
        }
    }
}
