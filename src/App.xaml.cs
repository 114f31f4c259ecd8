using System;
using System.Globalization;
using System.Threading.Tasks;
using Jalmevia.Models;
using Jalmevia.Models.Enums;
using Jalmevia.Services;
using Jalmevia.Services.Messages;
using Jalmevia.Views;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace Jalmevia
{
    public partial class App : Application
    {
        /// <summary>
        /// Indirizzo del web service, con la barra finale; lo imposta la piattaforma.
        /// </summary>
        public static string BackendUrl { get; set; }

        public static string ImgBaseImageUrl => $"{BackendUrl}immagini/";

        /// <summary>
        /// Immagini ridimensionate dal server: il nome del file è preceduto dalla misura.
        /// </summary>
        public static string ImgBaseImageUrlWR => $"{BackendUrl}immagini/wr/";

        /// <summary>
        /// Le tabelle si scaricano compresse.
        /// </summary>
        public static bool UseZip { get; set; } = true;

        public static App CurrentApp { get; private set; }

        public static Utente CurUser { get; set; }

        // Lingua, ultimo aggiornamento e token sono salvati nelle Properties e restano al riavvio.
        static string curLang;
        static DateTime? lastUpdate;
        static Token curToken;

        /// <summary>
        /// "IT" o "EN"; null finché l'utente non sceglie la lingua.
        /// </summary>
        public static string CurLang
        {
            get => curLang;
            set => Salva(nameof(CurLang), curLang = value);
        }

        public static bool LangIsIT => CurLang != "EN";

        public static DateTime? LastUpdate
        {
            get => lastUpdate;
            set => Salva(nameof(LastUpdate), (lastUpdate = value)?.ToString("o"));
        }

        public static Token CurToken
        {
            get => curToken;
            set => Salva(nameof(CurToken), (curToken = value) == null ? null : JsonConvert.SerializeObject(value));
        }

        public App()
        {
            InitializeComponent();
            CurrentApp = this;

            curLang = Leggi(nameof(CurLang));
            lastUpdate = Leggi(nameof(LastUpdate)) is string data ? DateTime.Parse(data, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) : (DateTime?)null;
            curToken = Leggi(nameof(CurToken)) is string token ? JsonConvert.DeserializeObject<Token>(token) : null;
            CurUser = curToken == null ? null : new Utente(curToken);

            // WelcomeV fa scegliere la lingua o, se è già scelta, aggiorna il catalogo e apre la
            // pagina principale.
            MainPage = new WelcomeV();
        }

        static string Leggi(string key) => Current.Properties.TryGetValue(key, out var value) ? value as string : null;

        static void Salva(string key, string value)
        {
            if (value == null)
            {
                Current.Properties.Remove(key);
            }
            else
            {
                Current.Properties[key] = value;
            }
            Current.SavePropertiesAsync();
        }

        /// <summary>
        /// Con l'utente dentro esce, altrimenti apre il login.
        /// </summary>
        public async void LoginOrLogout()
        {
            if (CurToken == null)
            {
                await MainPage.Navigation.PushModalAsync(new LoginV());
                return;
            }
            CurToken = null;
            CurUser = null;
            await AccessoCambiato();
        }

        /// <summary>
        /// Clienti e ordini sono dell'utente: a ogni entrata e uscita si ricaricano dal web service,
        /// poi tutte le pagine passano al nuovo stato.
        /// </summary>
        public async Task AccessoCambiato()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                var dataStore = DependencyService.Get<IJalmeviaDataStore>();
                await dataStore.Clienti.GetItemsAsync(true);
                await dataStore.Ordini.GetItemsAsync(true);
            }
            MessagingCenter.Send(this, Messaggi.LoginCambiato);
        }

        public Task GoToWelcomePage(bool changeLanguage)
        {
            MainPage = new WelcomeV(changeLanguage);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Apre la scheda; page, se c'è, ne diventa la radice (asRoot) o vi è aggiunta sopra.
        /// </summary>
        public async Task GoToTab(EPages tab, Page page, bool asRoot, bool popToRoot, bool animated)
        {
            if (!(MainPage is MasterDetailPage home) || !(home.Detail is TabbedPage tabs))
            {
                return;
            }
            var navigation = (NavigationPage)tabs.Children[(int)tab];
            if (page != null && asRoot)
            {
                navigation.Navigation.InsertPageBefore(page, navigation.RootPage);
            }
            if (popToRoot || asRoot)
            {
                await navigation.PopToRootAsync(animated);
            }
            if (page != null && !asRoot)
            {
                await navigation.PushAsync(page, animated);
            }
            tabs.CurrentPage = navigation;
        }

        public void ToggleSidebar(bool show)
        {
            if (MainPage is MasterDetailPage home)
            {
                home.IsPresented = show;
            }
        }
    }
}
