/*
 * Lets the user pick a language and refreshes the local catalogue. Choosing a language sets
 * App.CurLang, refreshes every text, then downloads the catalogue updates before opening the main
 * page. UpdateDbAndGoToMainPage creates the local tables and runs the six catalogue updates in
 * order while ProgressB climbs. It records the time of the update only when online.
 * IsRunningOrError is derived, so it is renotified whenever IsRunning or Errore changes.
 */
using System;
using System.Threading.Tasks;
using Jalmevia.Common;
using Jalmevia.Models;
using Jalmevia.Persistence;
using Jalmevia.Views;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace Jalmevia.ViewModels
{
    public class WelcomeVM : BaseVM
    {
        public RelayCommand LangItCommand { get; }
        public RelayCommand LangEnCommand { get; }
        public RelayCommand UpdateDbCommand { get; }

        /// <summary>
        /// Aperta per cambiare lingua: all'apparire non aggiorna, aspetta la scelta.
        /// </summary>
        public bool ChangeLanguage { get; set; }

        double progressB;
        public double ProgressB
        {
            get => progressB;
            set => SetProperty(ref progressB, value);
        }

        public bool IsRunningOrError => IsRunning || Errore;

        public WelcomeVM()
        {
            LangItCommand = new RelayCommand(async _ => await ScegliLingua("IT"));
            LangEnCommand = new RelayCommand(async _ => await ScegliLingua("EN"));
            UpdateDbCommand = new RelayCommand(async _ => await UpdateDbAndGoToMainPage(true));
            // A notice with an empty name passes this filter without effect, but then every
            // property, this one included, is reread anyway.
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(IsRunning) || e.PropertyName == nameof(Errore))
                    OnPropertyChanged(nameof(IsRunningOrError));
            };
        }

        async Task ScegliLingua(string lingua)
        {
            App.CurLang = lingua;
            // Tutti i testi della pagina passano alla lingua scelta.
            OnPropertyChanged(string.Empty);
            await UpdateDbAndGoToMainPage(true);
        }

        /// <summary>
        /// Scarica nel database le modifiche di ogni tabella del catalogo dall'ultimo
        /// aggiornamento (tutto, se non ce n'è uno), con ProgressB da 0 a 1; poi, se goToMainPage,
        /// apre la pagina principale.
        /// </summary>
        public async Task UpdateDbAndGoToMainPage(bool goToMainPage)
        {
            ProgressB = 0;
            // Set only at the end of the lambda, so if the update stops part way the page is not
            // changed.
            var aggiornato = false;
            await Esegui(async () =>
            {
                // Creates the local tables before any update writes to them.
                await DependencyService.Get<ISQLiteDb>().GetConnection().CreateTablesAsync(SQLite.CreateFlags.None,
                    typeof(Categoria), typeof(Prodotto), typeof(Attuatore), typeof(AccessorioAttuatore),
                    typeof(ProdottoMetadati), typeof(ProdottoMetadatiAccessoriAttuatori), typeof(Cliente), typeof(Ordine));

                // The order of the steps drives the progress: each finished table adds one sixth,
                // so after the third ProgressB is 3/6 = 0.5.
                var tabelle = new Func<Task>[]
                {
                    () => DataStore.Categorie.GetLastItemsUpdatesAsync(),
                    () => DataStore.Prodotti.GetLastItemsUpdatesAsync(),
                    () => DataStore.Attuatori.GetLastItemsUpdatesAsync(),
                    () => DataStore.AccessoriAttuatori.GetLastItemsUpdatesAsync(),
                    () => DataStore.ProdottoMetadati.GetLastItemsUpdatesAsync(),
                    () => DataStore.ProdottoMetadatiAccessoriAttuatori.GetLastItemsUpdatesAsync(),
                };
                for (var i = 0; i < tabelle.Length; i++)
                {
                    await tabelle[i]();
                    ProgressB = (i + 1.0) / tabelle.Length;
                }

                // Senza connessione non è stato scaricato nulla: il prossimo aggiornamento riparte
                // dal precedente.
                if (CrossConnectivity.Current.IsConnected)
                {
                    App.LastUpdate = DateTime.Now;
                }
                aggiornato = true;
            });

            // With goToMainPage false the page stays, which is the case when only the data is
            // refreshed.
            if (aggiornato && goToMainPage)
            {
                Application.Current.MainPage = new MainMasterHomePage();
            }
        }
    }
}
