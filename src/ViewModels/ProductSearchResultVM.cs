/*
 * Lists products in one of two ways: those under a category, including all its descendant
 * categories, or those whose name contains a text. It reloads from DataStore each time IdCategoria
 * or ProductFilter is set. Selecting a product opens its search page, and the selection itself is
 * never kept.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmevia.Common;
using Jalmevia.Models;
using Jalmevia.Views;

namespace Jalmevia.ViewModels
{
    /// <summary>
    /// I prodotti di una categoria (sottocategorie comprese) o quelli il cui nome contiene il filtro.
    /// </summary>
    public class ProductSearchResultVM : BaseVM
    {
        int? idCategoria;
        public int? IdCategoria
        {
            get => idCategoria;
            set
            {
                idCategoria = value;
                Carica();
            }
        }

        string productFilter;
        public string ProductFilter
        {
            get => productFilter;
            set
            {
                productFilter = value;
                Carica();
            }
        }

        public List<Prodotto> Prodotti { get; private set; }

        public string NumeroProdotti => string.Format(FormatoNumeroProdotti, Prodotti?.Count ?? 0);

        public Prodotto SelectedProduct
        {
            get => null;
            set
            {
                if (value != null)
                    Navigation.PushAsync(new SearchProductV(value));
            }
        }

        async void Carica()
        {
            IsRunning = true;
            var prodotti = await DataStore.Prodotti.GetItemsAsync();
            if (IdCategoria != null)
            {
                var categorie = (await DataStore.Categorie.GetItemsAsync()).ToList();
                var ids = new List<int> { IdCategoria.Value };
                // Breadth-first walk: ids grows while the loop reads it, so children of children
                // are added too. With categories 1→2→3 and IdCategoria 1, ids becomes 1, 2, 3.
                for (var i = 0; i < ids.Count; i++)
                {
                    ids.AddRange(categorie.Where(x => x.idcategoria_padre == ids[i]).Select(x => x.idcategoria));
                }
                Prodotti = prodotti.Where(x => ids.Contains(x.idcategoria)).ToList();
            }
            else
            {
                // Case-insensitive substring match on the trimmed filter. A blank filter trims to
                // an empty string and matches every product, and a product with no name matches
                // only a blank filter.
                Prodotti = prodotti.Where(x => (x.Nome ?? "").ToUpper().Contains(ProductFilter.Trim().ToUpper())).ToList();
            }
            OnPropertyChanged(nameof(Prodotti));
            OnPropertyChanged(nameof(NumeroProdotti));
            IsRunning = false;
        }
    }
}
