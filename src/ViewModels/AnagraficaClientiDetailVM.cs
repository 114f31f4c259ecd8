/*
 * Shows one customer and opens the edit page for it. The ClienteSalvato subscription reassigns
 * CurCliente to itself, rerunning the setter so CurTitle picks up an edited RagioneSociale;
 * Dispose removes the subscription.
 */
using Jalmevia.Common;
using Jalmevia.Models;
using Jalmevia.Services.Messages;
using Jalmevia.Views;
using Xamarin.Forms;

namespace Jalmevia.ViewModels
{
    public class AnagraficaClientiDetailVM : BaseVM
    {
        Cliente curCliente;
        public Cliente CurCliente
        {
            get => curCliente;
            set
            {
                SetProperty(ref curCliente, value);
                // A null customer gives a null title.
                CurTitle = value?.RagioneSociale;
            }
        }

        public RelayCommand EditCommand { get; }

        public AnagraficaClientiDetailVM()
        {
            EditCommand = new RelayCommand(async _ => await Navigation.PushAsync(new AnagraficaClientiEditDetailV(CurCliente, CurPage)));
            // Le modifiche salvate si rileggono dal cliente.
            MessagingCenter.Subscribe<BaseVM>(this, Messaggi.ClienteSalvato, _ => CurCliente = CurCliente);
        }

        public override void Dispose()
        {
            MessagingCenter.Unsubscribe<BaseVM>(this, Messaggi.ClienteSalvato);
            base.Dispose();
        }
    }
}
