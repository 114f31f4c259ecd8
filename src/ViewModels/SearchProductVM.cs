/*
 * Drives a product page in one of two modes. For an actuator accessory product it loads the
 * accessory codes and, when one is chosen, shows that accessory. Otherwise it loads the product's
 * articles and narrows them with five cascading pickers, each listing the distinct values of its
 * attribute among the articles that match the earlier choices. The arrays pickers and scelte hold,
 * per position, the offered values and the chosen one. Scegli keeps them consistent, and
 * CercaArticoliCommand shows the first article matching every choice.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmevia.Common;
using Jalmevia.Models;
using Jalmevia.Views;

namespace Jalmevia.ViewModels
{
    /// <summary>
    /// Pagina del prodotto. Per trovare un articolo ogni picker elenca i valori che gli articoli
    /// rimasti, scelti i picker precedenti, hanno per il suo attributo. Gli accessori si cercano
    /// invece per codice.
    /// </summary>
    public class SearchProductVM : BaseVM
    {
        const int NumeroPicker = 5;

        List<Attuatore> articoli = new List<Attuatore>();
        readonly List<KeyValuePair<string, string>>[] pickers = new List<KeyValuePair<string, string>>[NumeroPicker];
        /// <summary>
        /// A null entry means no choice at that position, which Trovati treats as matching every
        /// value.
        /// </summary>
        readonly KeyValuePair<string, string>?[] scelte = new KeyValuePair<string, string>?[NumeroPicker];

        public Prodotto CurProdotto { get; }

        public bool ProdottoIsAccessorioAttuatore => CurProdotto.accessorio_attuatore == 1;

        public List<KeyValuePair<string, string>> Picker1 => pickers[0];
        public List<KeyValuePair<string, string>> Picker2 => pickers[1];
        public List<KeyValuePair<string, string>> Picker3 => pickers[2];
        public List<KeyValuePair<string, string>> Picker4 => pickers[3];
        public List<KeyValuePair<string, string>> Picker5 => pickers[4];

        public KeyValuePair<string, string>? SelectedPicker1 { get => scelte[0]; set => Scegli(0, value); }
        public KeyValuePair<string, string>? SelectedPicker2 { get => scelte[1]; set => Scegli(1, value); }
        public KeyValuePair<string, string>? SelectedPicker3 { get => scelte[2]; set => Scegli(2, value); }
        public KeyValuePair<string, string>? SelectedPicker4 { get => scelte[3]; set => Scegli(3, value); }
        public KeyValuePair<string, string>? SelectedPicker5 { get => scelte[4]; set => Scegli(4, value); }

        public string DescrizionePicker1 => CurProdotto.Attributo(1);
        public string DescrizionePicker2 => CurProdotto.Attributo(2);
        public string DescrizionePicker3 => CurProdotto.Attributo(3);
        public string DescrizionePicker4 => CurProdotto.Attributo(4);
        public string DescrizionePicker5 => CurProdotto.Attributo(5);

        public bool Picker1IsVisible => pickers[0]?.Count > 0;
        public bool Picker2IsVisible => pickers[1]?.Count > 0;
        public bool Picker3IsVisible => pickers[2]?.Count > 0;
        public bool Picker4IsVisible => pickers[3]?.Count > 0;
        public bool Picker5IsVisible => pickers[4]?.Count > 0;

        /// <summary>
        /// I codici degli accessori del prodotto: Key è mostrato, Value è cercato.
        /// </summary>
        public List<KeyValuePair<string, string>> ElencoAccessoriAttuatori { get; private set; } = new List<KeyValuePair<string, string>>();

        public bool EntryAccessoriAttuatoriIsEnabled { get; private set; }

        /// <summary>
        /// Always reads null so the same code can be picked again; each set looks the code up.
        /// </summary>
        public string AccessorioAttuatoreSelected
        {
            get => null;
            set => MostraAccessorio(value);
        }

        public RelayCommand CercaArticoliCommand { get; }
        public RelayCommand PulisciCommand { get; }
        public RelayCommand GoToDetailCommand { get; }

        public SearchProductVM(Prodotto curProdotto)
        {
            CurProdotto = curProdotto;
            CurTitle = curProdotto.Nome;
            CercaArticoliCommand = new RelayCommand(async _ =>
            {
                // With no picker chosen every article matches, so this shows the product's first
                // article.
                var articolo = Trovati(NumeroPicker).FirstOrDefault();
                if (articolo == null)
                    await Avviso(StrArticoloNonTrovato);
                else
                    await MostraArticolo(articolo);
            });
            // Clearing the first picker clears all choices and rebuilds every list.
            PulisciCommand = new RelayCommand(_ => Scegli(0, null));
            GoToDetailCommand = new RelayCommand(async _ => await Navigation.PushAsync(ProdottoIsAccessorioAttuatore
                ? new GruppoMetadatiProdottoDetailV(CurProdotto)
                : (Xamarin.Forms.Page)new InfoProductV(CurProdotto)));
            Carica();
        }

        async void Carica()
        {
            IsRunning = true;
            if (ProdottoIsAccessorioAttuatore)
            {
                ElencoAccessoriAttuatori = (await DataStore.AccessoriAttuatori.GetItemsAsync(CurProdotto.idprodotto))
                    .Select(x => new KeyValuePair<string, string>(x.codice_articolo, x.codice_articolo))
                    .ToList();
                EntryAccessoriAttuatoriIsEnabled = true;
            }
            else
            {
                articoli = (await DataStore.Attuatori.GetItemsAsync()).Where(x => x.idprodotto == CurProdotto.idprodotto).ToList();
                // Rebuilds all five lists from the loaded articles. scelte[0] is still null on the
                // first load, which makes Scegli start from position 0.
                Scegli(0, scelte[0]);
            }
            IsRunning = false;
            // An empty name makes every binding reread, including ElencoAccessoriAttuatori and
            // EntryAccessoriAttuatoriIsEnabled, which raise no notice of their own.
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Gli articoli che hanno i valori scelti nei primi n picker.
        /// </summary>
        IEnumerable<Attuatore> Trovati(int n) => articoli.Where(x =>
            Enumerable.Range(0, n).All(i => scelte[i] == null || x.Valore(i + 1) == scelte[i].Value.Key));

        /// <summary>
        /// Sceglie il valore del picker i: i picker seguenti perdono la scelta ed elencano i valori
        /// rimasti.
        /// </summary>
        void Scegli(int i, KeyValuePair<string, string>? valore)
        {
            scelte[i] = valore;
            // Later choices may no longer exist among the narrowed articles, so they are dropped.
            for (var j = i + 1; j < NumeroPicker; j++)
            {
                scelte[j] = null;
            }
            // Lists are rebuilt from i + 1 on, since picker i keeps its own list; clearing picker
            // 0 is the exception and rebuilds it too. Example: choosing position 1 rebuilds
            // positions 2 to 4, each from Trovati(j), which filters on positions 0 to j - 1.
            for (var j = i == 0 && valore == null ? 0 : i + 1; j < NumeroPicker; j++)
            {
                // A position whose attribute has no description gets an empty list and so stays
                // hidden. Otherwise blank values are dropped and duplicates merged, so the values
                // "A", "", "A", "B" give A and B.
                pickers[j] = string.IsNullOrWhiteSpace(CurProdotto.Attributo(j + 1))
                    ? new List<KeyValuePair<string, string>>()
                    : Trovati(j).Select(x => x.Valore(j + 1)).Where(x => !string.IsNullOrWhiteSpace(x)).Distinct()
                        .Select(x => new KeyValuePair<string, string>(x, x)).ToList();
                // Notified by name so the view rereads PickerN, SelectedPickerN (now null) and
                // PickerNIsVisible.
                OnPropertyChanged($"Picker{j + 1}");
                OnPropertyChanged($"SelectedPicker{j + 1}");
                OnPropertyChanged($"Picker{j + 1}IsVisible");
            }
        }

        async void MostraAccessorio(string codice)
        {
            // Null comes when the entry is cleared; an unknown code shows nothing.
            if (codice == null) return;
            var accessorio = (await DataStore.AccessoriAttuatori.GetItemsAsyncByCode(CurProdotto.idprodotto, codice)).FirstOrDefault();
            if (accessorio != null)
                await MostraArticolo(accessorio);
        }
    }
}
