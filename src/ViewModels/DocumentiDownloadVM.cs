/*
 * Loads the PDFs of one product and groups them by their categoria for a grouped list. Carica runs
 * inside Esegui and is started, unawaited, by the constructor and again by RefreshCommand.
 * Selecting a PDF opens its url through Utility.ViewFile, and the selection always reads back
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalmevia.Common;
using Jalmevia.Models;

namespace Jalmevia.ViewModels
{
    /// <summary>
    /// I PDF di una categoria di documenti.
    /// </summary>
    public class CategoriaPdf : List<PDF>
    {
        public string Categoria { get; }

        public CategoriaPdf(string categoria, IEnumerable<PDF> documenti) : base(documenti)
        {
            Categoria = categoria;
        }
    }

    /// <summary>
    /// I documenti del prodotto nella lingua corrente, per categoria; un tocco li apre.
    /// </summary>
    public class DocumentiDownloadVM : BaseVM
    {
        public Prodotto CurProdotto { get; }

        public List<CategoriaPdf> ListaDocumenti { get; private set; }

        /// <summary>
        /// Totals documents over all categories, e.g. categories of 2 and 3 give 5; 0 before
        /// loading.
        /// </summary>
        public string NumeroPdf => string.Format(FormatoNumeroPdf, ListaDocumenti?.Sum(x => x.Count) ?? 0);

        /// <summary>
        /// False, not true, while ListaDocumenti is still null, so it only becomes true after a
        /// load that found nothing.
        /// </summary>
        public bool NoDocuments => ListaDocumenti?.Count == 0;

        public PDF PdfSelected
        {
            get => null;
            set
            {
                if (value != null)
                    Utility.ViewFile(value.url);
            }
        }

        public RelayCommand RefreshCommand { get; }

        public DocumentiDownloadVM(Prodotto curProdotto)
        {
            CurProdotto = curProdotto;
            RefreshCommand = new RelayCommand(async _ => await Carica());
            Carica();
        }

        async Task Carica()
        {
            await Esegui(async () =>
            {
                var documenti = await DataStore.PDF.GetItemsAsync(CurProdotto.idprodotto);
                // Categories come in the order their first PDF is returned by the store.
                ListaDocumenti = documenti.GroupBy(x => x.categoria).Select(x => new CategoriaPdf(x.Key, x)).ToList();
                // NumeroPdf and NoDocuments are computed from ListaDocumenti, so all three are
                // raised together.
                OnPropertyChanged(nameof(ListaDocumenti));
                OnPropertyChanged(nameof(NumeroPdf));
                OnPropertyChanged(nameof(NoDocuments));
            });
        }
    }
}
