/*
 * Builds an HTML page of texts and images for either one metadata group of a product or an
 * accessory product. The public constructor used picks the mode: with a group, curGruppo is set
 * and the product is looked up by its id; with a product, curGruppo stays null and rows come from
 * ProdottoMetadatiAccessoriAttuatori. Carica maps every row to a text and image pair in the
 * current language and wraps them with Utility.WrapHtmlInLayout. BaseUrl exposes
 * Utility.WebStaticContentBaseUrl next to ContentHtml.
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
    /// Testi e immagini, nella lingua corrente, di un gruppo di metadati o di un prodotto
    /// accessorio, come pagina HTML.
    /// </summary>
    public class GruppoMetadatiProdottoDetailVM : BaseVM
    {
        readonly ProdottoGruppiMetadati curGruppo;

        Prodotto curProdotto;
        public Prodotto CurProdotto
        {
            get => curProdotto;
            private set => SetProperty(ref curProdotto, value);
        }

        string contentHtml;
        public string ContentHtml
        {
            get => contentHtml;
            private set => SetProperty(ref contentHtml, value);
        }

        public string BaseUrl => Utility.WebStaticContentBaseUrl;

        public RelayCommand RefreshCommand { get; }
        public RelayCommand DocumentiCommand { get; }

        /// <summary>
        /// Private: it only sets up the commands, and each public constructor chains to it before
        /// choosing its mode.
        /// </summary>
        GruppoMetadatiProdottoDetailVM()
        {
            RefreshCommand = new RelayCommand(async _ => await Carica(true));
            DocumentiCommand = new RelayCommand(async _ => await Navigation.PushAsync(new DocumentiDownloadV(CurProdotto)));
        }

        public GruppoMetadatiProdottoDetailVM(ProdottoGruppiMetadati curProdottoGruppoMetadati) : this()
        {
            // curGruppo is readonly, so the mode is fixed for the life of the view model.
            curGruppo = curProdottoGruppoMetadati;
            CurTitle = App.LangIsIT ? curGruppo.gruppo_metadati_it : curGruppo.gruppo_metadati_en;
            Carica(false);
        }

        public GruppoMetadatiProdottoDetailVM(Prodotto curProdotto) : this()
        {
            CurProdotto = curProdotto;
            CurTitle = curProdotto.Nome;
            Carica(false);
        }

        async Task Carica(bool forceRefresh)
        {
            await Esegui(async () =>
            {
                IEnumerable<(string testo, string immagine)> righe;
                if (curGruppo != null)
                {
                    // The product is fetched only while CurProdotto is null; refreshes reuse it,
                    // and DocumentiCommand passes it on.
                    CurProdotto = CurProdotto ?? await DataStore.Prodotti.GetItemAsync(curGruppo.idprodotto);
                    // Rows of the group keep the store's order; ordine is not used here.
                    righe = (await DataStore.ProdottoMetadati.GetItemsAsync(forceRefresh))
                        .Where(x => x.idprodotto == curGruppo.idprodotto && x.idgruppometadato == curGruppo.idgruppometadato)
                        .Select(x => App.LangIsIT ? (x.testo_esteso_metadati_it, x.immagine_metadati_it) : (x.testo_esteso_metadati_en, x.immagine_metadati_en));
                }
                else
                {
                    righe = (await DataStore.ProdottoMetadatiAccessoriAttuatori.GetItemsAsync(forceRefresh))
                        .Where(x => x.idProdotto == CurProdotto.idprodotto)
                        .Select(x => App.LangIsIT ? (x.testo_esteso_metadati_it, x.immagine_metadati_it) : (x.testo_esteso_metadati_en, x.immagine_metadati_en));
                }
                // Each row becomes a main block, followed by a full-width img when the image path
                // is not blank, e.g. rows ("A", "x.png") and ("B", "") give <main>A</main><img
                // src="x.png" width="100%" /><main>B</main>.
                ContentHtml = Utility.WrapHtmlInLayout(string.Concat(righe.Select(x =>
                    $"<main>{x.testo}</main>" + (string.IsNullOrWhiteSpace(x.immagine) ? "" : $"<img src=\"{x.immagine}\" width=\"100%\" />"))));
            });
        }
    }
}
