/*
 * Backs the page that inserts, edits or deletes a customer. Insert and edit go through Salva,
 * which calls the store, reports any exception with Avviso and stays on the page, or else
 * broadcasts ClienteSalvato so list and detail pages reload, then closes the page. Delete goes
 * through EliminaCliente and, when it returns true, also removes the detail page it came from.
 * Chiudi pops modally or not according to IsModal, which the caller must set to match how the page
 * was shown.
 */
using System;
using System.Threading.Tasks;
using Jalmevia.Common;
using Jalmevia.Models;
using Jalmevia.Services.Messages;
using Xamarin.Forms;

namespace Jalmevia.ViewModels
{
    /// <summary>
    /// Inserimento, modifica ed eliminazione di un cliente sul web service.
    /// </summary>
    public class AnagraficaClientiEditDetailVM : BaseVM
    {
        Cliente curCliente;
        public Cliente CurCliente
        {
            get => curCliente;
            set
            {
                SetProperty(ref curCliente, value);
                // IsInsert reads the new value: a Cliente with IDCliente 0 gets StrAggiungiCliente
                // as title; otherwise value must not be null, since RagioneSociale is read from
                // it.
                CurTitle = IsInsert ? StrAggiungiCliente : value.RagioneSociale;
                // IsInsert is computed, so its change is raised by hand whenever the customer
                // changes.
                OnPropertyChanged(nameof(IsInsert));
            }
        }

        /// <summary>
        /// Un cliente senza id non è ancora sul web service.
        /// </summary>
        public bool IsInsert => CurCliente?.IDCliente == 0;

        public bool IsModal { get; set; }

        /// <summary>
        /// La pagina di dettaglio da cui si è arrivati; eliminato il cliente si chiude anche lei.
        /// </summary>
        public Page PrevDetailPage { get; set; }

        public RelayCommand InsertCommand { get; }
        public RelayCommand EditCommand { get; }
        public RelayCommand EliminaCommand { get; }

        public AnagraficaClientiEditDetailVM()
        {
            InsertCommand = new RelayCommand(async _ => await Salva(() => DataStore.Clienti.AddItemAsync(CurCliente)));
            EditCommand = new RelayCommand(async _ => await Salva(() => DataStore.Clienti.UpdateItemAsync(CurCliente)));
            EliminaCommand = new RelayCommand(async _ =>
            {
                if (await EliminaCliente(CurCliente))
                {
                    // RemovePage runs before Chiudi pops this page, so the user does not land back
                    // on the detail page of a deleted customer.
                    if (PrevDetailPage != null)
                        Navigation.RemovePage(PrevDetailPage);
                    await Chiudi();
                }
            });
        }

        async Task Salva(Func<Task> salva)
        {
            try
            {
                await salva();
            }
            catch (Exception ex)
            {
                await Avviso(ex.Message);
                return;
            }
            // Reached only after a successful save; subscribers reload their data.
            MessagingCenter.Send<BaseVM>(this, Messaggi.ClienteSalvato);
            await Chiudi();
        }

        Task Chiudi() => IsModal ? Navigation.PopModalAsync() : Navigation.PopAsync();
    }
}
