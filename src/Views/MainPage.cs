using Jalmevia.AppResources;
using Xamarin.Forms;

namespace Jalmevia.Views
{
    /// <summary>
    /// Le schede della pagina principale, nell'ordine di EPages: ricerca, archivio e configurazione.
    /// </summary>
    public class MainPage : TabbedPage
    {
        public MainPage()
        {
            var testi = new Traduzioni();
            Children.Add(new NavigationPage(new SearchV()) { Title = testi.TitoloRicerca });
            Children.Add(new NavigationPage(new AnagraficheV()) { Title = testi.TitoloArchivio });
            Children.Add(new NavigationPage(new WelcomeV()) { Title = testi.TitoloConfigurazione });
        }
    }
}
