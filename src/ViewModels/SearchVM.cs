/*
 * Offers three ways to search: three chained category pickers starting under idCategoriaPadre, a
 * product name, or an article code. The categories are loaded once into categorie, and each
 * picker's list is the children of the choice above. Choosing a level therefore rebuilds the next
 * one and clears the levels below. The name and category searches open a result page; the code
 * search looks the code up among actuators, then among accessories, and shows the article found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmevia.Common;
using Jalmevia.Models;
using Jalmevia.Views;

namespace Jalmevia.ViewModels
{
    /// <summary>
    /// Ricerca dei prodotti per categoria (tre livelli sotto idCategoriaPadre), per nome o per
    /// codice dell'articolo.
    /// </summary>
    public class SearchVM : BaseVM
    {
        List<Categoria> categorie = new List<Categoria>();

        public List<KeyValuePair<int, string>> PrimoLivello { get; private set; }
        public List<KeyValuePair<int, string>> SecondoLivello { get; private set; }
        public List<KeyValuePair<int, string>> TerzoLivello { get; private set; }

        /// <summary>
        /// False while the list is null, before the level above has been chosen.
        /// </summary>
        public bool Picker2IsVisible => SecondoLivello?.Count > 0;
        public bool Picker3IsVisible => TerzoLivello?.Count > 0;

        KeyValuePair<int, string>? selectedPrimoLivello;
        public KeyValuePair<int, string>? SelectedPrimoLivello
        {
            get => selectedPrimoLivello;
            set
            {
                selectedPrimoLivello = value;
                SecondoLivello = Figlie(value?.Key);
                // Going through the property rather than the field also rebuilds and clears the
                // third level.
                SelectedSecondoLivello = null;
                OnPropertyChanged(nameof(SecondoLivello));
                OnPropertyChanged(nameof(Picker2IsVisible));
            }
        }

        KeyValuePair<int, string>? selectedSecondoLivello;
        public KeyValuePair<int, string>? SelectedSecondoLivello
        {
            get => selectedSecondoLivello;
            set
            {
                selectedSecondoLivello = value;
                TerzoLivello = Figlie(value?.Key);
                SelectedTerzoLivello = null;
                OnPropertyChanged(nameof(TerzoLivello));
                OnPropertyChanged(nameof(Picker3IsVisible));
            }
        }

        public KeyValuePair<int, string>? SelectedTerzoLivello { get; set; }

        public string ProductNameFilter { get; set; }
        public string ProductCodeFilter { get; set; }

        public RelayCommand SearchWithCategoriesCommand { get; }
        public RelayCommand SearchWithProductNameCommand { get; }
        public RelayCommand SearchWithProductCodeCommand { get; }

        /// <summary>
        /// With 0 as root, the first level holds the categories whose parent id is 0.
        /// </summary>
        public SearchVM() : this(0)
        {
        }

        public SearchVM(int idCategoriaPadre)
        {
            CurTitle = TitoloRicerca;
            SearchWithCategoriesCommand = new RelayCommand(async _ =>
            {
                // The deepest level chosen wins; with only the first level chosen, that category's
                // id is searched.
                var scelta = SelectedTerzoLivello ?? SelectedSecondoLivello ?? SelectedPrimoLivello;
                if (scelta != null)
                    await Navigation.PushAsync(new ProductsSearchResutlV(scelta.Value.Key));
            });
            SearchWithProductNameCommand = new RelayCommand(async _ =>
            {
                if (!string.IsNullOrWhiteSpace(ProductNameFilter))
                    await Navigation.PushAsync(new ProductsSearchResutlV(ProductNameFilter));
            });
            SearchWithProductCodeCommand = new RelayCommand(async _ =>
            {
                if (string.IsNullOrWhiteSpace(ProductCodeFilter)) return;
                try
                {
                    var codice = ProductCodeFilter.Trim();
                    Articolo articolo = await DataStore.Attuatori.GetInfo(codice);
                    // Actuators are tried first, so a code that exists in both tables shows the
                    // actuator.
                    articolo = articolo ?? await DataStore.AccessoriAttuatori.GetInfo(codice);
                    if (articolo == null)
                        await Avviso(StrArticoloNonTrovato);
                    else
                        await MostraArticolo(articolo);
                }
                catch (Exception ex)
                {
                    await Avviso(ex.Message);
                }
            });
            Carica(idCategoriaPadre);
        }

        /// <summary>
        /// Not awaited by the constructor, so PrimoLivello stays null until the categories are
        /// read.
        /// </summary>
        async void Carica(int idCategoriaPadre)
        {
            categorie = (await DataStore.Categorie.GetItemsAsync()).ToList();
            PrimoLivello = Figlie(idCategoriaPadre);
            OnPropertyChanged(nameof(PrimoLivello));
        }

        /// <summary>
        /// With a null id, which comes from a cleared level, a category matches only if its
        /// idcategoria_padre is null too.
        /// </summary>
        List<KeyValuePair<int, string>> Figlie(int? idCategoriaPadre) => categorie
            .Where(x => x.idcategoria_padre == idCategoriaPadre)
            .Select(x => new KeyValuePair<int, string>(x.idcategoria, x.Nome))
            .ToList();
    }
}
