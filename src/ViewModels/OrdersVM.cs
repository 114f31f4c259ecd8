/*
 * Lists either the orders not cancelled or only the cancelled ones, by SoloCestinati, with a
 * search on the customer name. As in the customer list, Carica loads every order into tutti and
 * Filtra derives Ordini, so switching mode or typing refilters without reloading. Every command
 * runs inside Esegui; cancel and reopen set Stato, save it through UpdateItemAsync and reload. A
 * new order is created open for a customer picked from an action sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalmevia.Common;
using Jalmevia.Models;
using Jalmevia.Models.Enums;
using Jalmevia.Views;

namespace Jalmevia.ViewModels
{
    /// <summary>
    /// Gli ordini dell'utente, o solo quelli cancellati (il cestino).
    /// </summary>
    public class OrdersVM : BaseVM
    {
        List<Ordine> tutti = new List<Ordine>();

        bool soloCestinati;
        public bool SoloCestinati
        {
            get => soloCestinati;
            set
            {
                soloCestinati = value;
                Filtra();
                // The title depends on the mode, so it is raised here; Filtra raises Ordini.
                OnPropertyChanged(nameof(CurTitoloOrdini));
            }
        }

        public string CurTitoloOrdini => SoloCestinati ? BtnCestinoOrdini : TitoloOrdini;

        public List<Ordine> Ordini { get; private set; }

        string searchText;
        public string SearchText
        {
            get => searchText;
            set
            {
                searchText = value;
                Filtra();
            }
        }

        public Ordine OrdineSelected
        {
            get => null;
            set
            {
                if (value != null)
                    Navigation.PushAsync(new OrdineDetailV(value));
            }
        }

        public RelayCommand RefreshCommand { get; }
        public RelayCommand AddNewCommand { get; }
        public RelayCommand RiapriCommand { get; }
        public RelayCommand CancellaCommand { get; }
        public RelayCommand CestinoOrdiniCommand { get; }

        public OrdersVM(bool mostraSoloCestinati)
        {
            // Assigned to the field, bypassing the setter; Filtra first runs after the initial
            // load.
            soloCestinati = mostraSoloCestinati;
            RefreshCommand = new RelayCommand(async _ => await Esegui(() => Carica(true)));
            AddNewCommand = new RelayCommand(async _ => await Esegui(Nuovo));
            // Come dice AbilitaSeStatoNonAnnullatoConverter: un ordine annullato non si riapre né si cancella.
            Func<object, bool> nonAnnullato = ordine => (ordine as Ordine)?.Stato != EStatoOrdine.Annullato;
            RiapriCommand = new RelayCommand(async ordine => await Esegui(() => Riapri((Ordine)ordine)), nonAnnullato);
            CancellaCommand = new RelayCommand(async ordine => await Esegui(async () =>
            {
                var cancellato = (Ordine)ordine;
                // The order object taken from the list is changed in place before the update.
                cancellato.Stato = EStatoOrdine.Annullato;
                await DataStore.Ordini.UpdateItemAsync(cancellato);
                await Carica(false);
            }), nonAnnullato);
            CestinoOrdiniCommand = new RelayCommand(async _ => await Navigation.PushAsync(new OrdersV(true)));
            // Not awaited: the first load starts during construction.
            Esegui(() => Carica(false));
        }

        async Task Carica(bool forceRefresh)
        {
            tutti = (await DataStore.Ordini.GetItemsAsync(forceRefresh)).ToList();
            Filtra();
        }

        void Filtra()
        {
            Ordini = tutti
                .Where(x => (x.Stato == EStatoOrdine.Annullato) == SoloCestinati)
                .Where(x => string.IsNullOrWhiteSpace(SearchText) || (x.ClienteRagSoc ?? "").ToUpper().Contains(SearchText.Trim().ToUpper()))
                .ToList();
            OnPropertyChanged(nameof(Ordini));
        }

        /// <summary>
        /// Un nuovo ordine aperto per il cliente scelto tra quelli dell'utente.
        /// </summary>
        async Task Nuovo()
        {
            var clienti = (await DataStore.Clienti.GetItemsAsync()).ToList();
            var scelta = await CurPage.DisplayActionSheet(StrScegliCliente, StrAnnulla, null, clienti.Select(x => x.RagioneSociale).ToArray());
            // Matched by name, so Cancel, dismissal or any text equal to no name returns without
            // creating an order; of two customers with the same name the first is taken.
            var cliente = clienti.FirstOrDefault(x => x.RagioneSociale == scelta);
            if (cliente == null) return;

            await DataStore.Ordini.AddItemAsync(new Ordine
            {
                IdCliente = cliente.IDCliente,
                ClienteRagSoc = cliente.RagioneSociale,
                Stato = EStatoOrdine.Aperto
            });
            await Carica(false);
        }

        /// <summary>
        /// Riapre l'ordine con i prezzi attuali dei suoi articoli, avvisando se qualcuno è cambiato.
        /// </summary>
        async Task Riapri(Ordine ordine)
        {
            // Actuators and accessories are merged into one Articolo list so each cart line can be
            // looked up by codice_articolo.
            var articoli = (await DataStore.Attuatori.GetItemsAsync()).Cast<Articolo>()
                .Concat(await DataStore.AccessoriAttuatori.GetItemsAsync()).ToList();
            var invariati = true;
            foreach (var carrello in ordine.carrelli)
            {
                var articolo = articoli.FirstOrDefault(x => x.codice_articolo == carrello.codice_articolo);
                // LoadPrezzi returning false marks a changed price; lines whose article is not
                // found keep their prices and do not raise the warning.
                if (articolo != null && !articolo.LoadPrezzi(carrello))
                    invariati = false;
            }
            // The order is reopened and saved even when prices changed; the warning is shown after
            // the reload.
            ordine.Stato = EStatoOrdine.Aperto;
            await DataStore.Ordini.UpdateItemAsync(ordine);
            await Carica(false);
            if (!invariati)
                await Avviso(StrPrezziCambiati);
        }
    }
}
