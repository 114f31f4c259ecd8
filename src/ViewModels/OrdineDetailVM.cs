/*
 * Shows an order and its carts. Picking a cart asks for its delivery date through
 * ScegliDataConsegna, which is handed Salva to store the order afterwards. InviaCommand marks the
 * order as sent, saves it, and shows ErroreTxt if Esegui reports an error.
 */
using System.Collections.Generic;
using Jalmevia.Common;
using Jalmevia.Models;
using Jalmevia.Models.Enums;

namespace Jalmevia.ViewModels
{
    /// <summary>
    /// Un ordine con le sue righe: la data di consegna di una riga si cambia toccandola, e
    /// l'ordine si invia.
    /// </summary>
    public class OrdineDetailVM : BaseVM
    {
        public Ordine CurOrdine { get; }

        public List<Carrello> Carrelli => new List<Carrello>(CurOrdine.carrelli);

        public Carrello CarrelloSelected
        {
            // Always reads null, so the list keeps no selection and touching the same cart again
            // sets it anew.
            get => null;
            set
            {
                if (value != null)
                    ScegliDataConsegna(value, Salva);
            }
        }

        public RelayCommand InviaCommand { get; }

        public OrdineDetailVM(Ordine curOrdine)
        {
            CurOrdine = curOrdine;
            CurTitle = curOrdine.CodiceOrdine;
            InviaCommand = new RelayCommand(async _ =>
            {
                CurOrdine.Stato = EStatoOrdine.Inviato;
                await Esegui(Salva);
                if (Errore)
                    await Avviso(ErroreTxt);
            });
        }

        async System.Threading.Tasks.Task Salva()
        {
            await DataStore.Ordini.UpdateItemAsync(CurOrdine);
            OnPropertyChanged(string.Empty);
        }
    }
}
