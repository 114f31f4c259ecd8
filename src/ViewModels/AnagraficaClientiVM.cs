/*
 * Lists the user's customers grouped by the first letter of the business name, with a search box.
 * Carica fetches every customer into tutti, and Filtra rebuilds Clienti from tutti on each load or
 * keystroke, so searching never calls the store. A ClienteSalvato message reloads without forcing
 * a refresh. ClienteSelected only navigates and always reads back null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalmevia.Common;
using Jalmevia.Models;
using Jalmevia.Services.Messages;
using Jalmevia.Views;
using Xamarin.Forms;

namespace Jalmevia.ViewModels
{
    /// <summary>
    /// I clienti che iniziano con la stessa lettera.
    /// </summary>
    public class GruppoClienti : List<Cliente>
    {
        public string Titolo { get; }
        /// <summary>
        /// Exposes Titolo under a second name.
        /// </summary>
        public string TitoloCorto => Titolo;

        public GruppoClienti(string titolo, IEnumerable<Cliente> clienti) : base(clienti)
        {
            Titolo = titolo;
        }
    }

    /// <summary>
    /// I clienti dell'utente per iniziale, filtrati per ragione sociale.
    /// </summary>
    public class AnagraficaClientiVM : BaseVM
    {
        /// <summary>
        /// The full, unfiltered list from the last load; Filtra reads only from here.
        /// </summary>
        List<Cliente> tutti = new List<Cliente>();

        public List<GruppoClienti> Clienti { get; private set; }

        /// <summary>
        /// Sums customers over all groups, e.g. groups of 3 and 2 give 5; before the first load
        /// Clienti is null and the count is 0.
        /// </summary>
        public string NumeroContatti => string.Format(FormatoNumeroContatti, Clienti?.Sum(x => x.Count) ?? 0);

        string searchText;
        public string SearchText
        {
            get => searchText;
            set
            {
                searchText = value;
                // No notification is raised for SearchText itself; Filtra raises Clienti and
                // NumeroContatti.
                Filtra();
            }
        }

        bool clientiIsLoading;
        public bool ClientiIsLoading
        {
            get => clientiIsLoading;
            set => SetProperty(ref clientiIsLoading, value);
        }

        public Cliente ClienteSelected
        {
            // Always null, so bindings read back no selection; the setter only navigates.
            get => null;
            set
            {
                if (value != null)
                    Navigation.PushAsync(new AnagraficaClientiDetailV(value));
            }
        }

        public RelayCommand RefreshCommand { get; }
        public RelayCommand AddNewCommand { get; }
        public RelayCommand EditCommand { get; }
        public RelayCommand EliminaCommand { get; }

        public AnagraficaClientiVM()
        {
            CurTitle = TitoloClienti;
            RefreshCommand = new RelayCommand(async _ => await Carica(true));
            AddNewCommand = new RelayCommand(async _ => await Navigation.PushAsync(new AnagraficaClientiEditDetailV(new Cliente())));
            EditCommand = new RelayCommand(async cliente => await Navigation.PushAsync(new AnagraficaClientiEditDetailV((Cliente)cliente)));
            EliminaCommand = new RelayCommand(async cliente => await EliminaCliente((Cliente)cliente));
            MessagingCenter.Subscribe<BaseVM>(this, Messaggi.ClienteSalvato, async _ => await Carica(false));
            // Not awaited: loading starts during construction and Carica reports its own errors.
            Carica(false);
        }

        async Task Carica(bool forceRefresh)
        {
            ClientiIsLoading = true;
            try
            {
                tutti = (await DataStore.Clienti.GetItemsAsync(forceRefresh)).ToList();
                Filtra();
            }
            catch (Exception ex)
            {
                await Avviso(ex.Message);
            }
            finally
            {
                // The finally block clears the loading flags whether the fetch succeeded or
                // failed.
                ClientiIsLoading = false;
                IsRunning = false;
            }
        }

        void Filtra()
        {
            // The search trims the query and compares upper-cased text anywhere in the name, e.g.
            // " ros" matches "Rossi Srl". The group key is the first character of the trimmed,
            // upper-cased name; a null or blank name yields '\0' from FirstOrDefault, so such
            // customers form their own group. Groups keep the order in which their first customer
            // appears in tutti; nothing is sorted here.
            Clienti = tutti
                .Where(x => string.IsNullOrWhiteSpace(SearchText) || (x.RagioneSociale ?? "").ToUpper().Contains(SearchText.Trim().ToUpper()))
                .GroupBy(x => (x.RagioneSociale ?? "").Trim().ToUpper().FirstOrDefault().ToString())
                .Select(x => new GruppoClienti(x.Key, x))
                .ToList();
            OnPropertyChanged(nameof(Clienti));
            OnPropertyChanged(nameof(NumeroContatti));
        }

        public override void Dispose()
        {
            MessagingCenter.Unsubscribe<BaseVM>(this, Messaggi.ClienteSalvato);
            base.Dispose();
        }
    }
}
