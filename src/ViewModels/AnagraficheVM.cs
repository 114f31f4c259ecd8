/*
 * Archive menu: sets the title and offers two commands that push the customer list or the order
 * list.
 */
using Jalmevia.Common;
using Jalmevia.Views;

namespace Jalmevia.ViewModels
{
    public class AnagraficheVM : BaseVM
    {
        public RelayCommand GoToAnagraficaClientiCommand { get; }
        public RelayCommand GoToAnagraficaOrdiniCommand { get; }

        public AnagraficheVM()
        {
            CurTitle = TitoloArchivio;
            GoToAnagraficaClientiCommand = new RelayCommand(async _ => await Navigation.PushAsync(new AnagraficaClientiV()));
            // OrdersV without arguments; the trash view is reached as OrdersV(true) from the order
            // list.
            GoToAnagraficaOrdiniCommand = new RelayCommand(async _ => await Navigation.PushAsync(new OrdersV()));
        }
    }
}
