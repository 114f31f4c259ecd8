/*
 * Lists the metadata groups of one product and opens the detail page of the group the user picks.
 * Carica keeps the product's rows, groups them by idgruppometadato and builds one
 * ProdottoGruppiMetadati per group, taking names and ordine from the group's first row. When the
 * product has an accessory category, GoToHomePage opens the search page on that category.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalmevia.Common;
using Jalmevia.Models;
using Jalmevia.Views;

namespace Jalmevia.ViewModels
{
    /// <summary>
    /// I gruppi di metadati del prodotto, nell'ordine delle loro righe.
    /// </summary>
    public class InfoProductVM : BaseVM
    {
        public Prodotto CurProdotto { get; }

        public List<ProdottoGruppiMetadati> GruppoMetadati { get; private set; }

        public ProdottoGruppiMetadati CurGruppoProdotto
        {
            get => null;
            set
            {
                if (value != null)
                    Navigation.PushAsync(new GruppoMetadatiProdottoDetailV(value));
            }
        }

        /// <summary>
        /// Guards GoToHomePage, whose .Value needs idcategoria_accessori to be set.
        /// </summary>
        public bool IsGoToHomePageVisible => CurProdotto.idcategoria_accessori != null;

        public RelayCommand GoToHomePage { get; }
        public RelayCommand RefreshCommand { get; }
        public RelayCommand DocumentiCommand { get; }

        public InfoProductVM(Prodotto curProdotto)
        {
            CurProdotto = curProdotto;
            CurTitle = BtnMaggioriInfo;
            GoToHomePage = new RelayCommand(async _ => await Navigation.PushAsync(new SearchV(CurProdotto.idcategoria_accessori.Value)));
            RefreshCommand = new RelayCommand(async _ => await Carica(true));
            DocumentiCommand = new RelayCommand(async _ => await Navigation.PushAsync(new DocumentiDownloadV(CurProdotto)));
            Carica(false);
        }

        async Task Carica(bool forceRefresh)
        {
            await Esegui(async () =>
            {
                var metadati = await DataStore.ProdottoMetadati.GetItemsAsync(forceRefresh);
                // Groups follow the order in which each group id first appears among the rows,
                // e.g. rows of groups 4, 2, 4 give group 4 then group 2; ordine is copied but not
                // sorted on.
                GruppoMetadati = metadati
                    .Where(x => x.idprodotto == CurProdotto.idprodotto)
                    .GroupBy(x => x.idgruppometadato)
                    .Select(x => new ProdottoGruppiMetadati
                    {
                        idgruppometadato = x.Key,
                        idprodotto = CurProdotto.idprodotto,
                        gruppo_metadati_it = x.First().gruppo_metadati_it,
                        gruppo_metadati_en = x.First().gruppo_metadati_en,
                        ordine = x.First().ordine
                    })
                    .ToList();
                // The setter is plain and private, so the change is raised by hand.
                OnPropertyChanged(nameof(GruppoMetadati));
            });
        }
    }
}
