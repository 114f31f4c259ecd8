/*
 * Page for searching a product's accessories and actuators: the constructor builds the view model
 * from the given product, and each text change filters the view model's entries by their text and
 * shows the matching keys in a list view.
 */
using Jalmevia.CustomControls;
using Jalmevia.Models;
using Jalmevia.Services;
using Jalmevia.ViewModels;
using System;
using System.Linq;
using Xamarin.Forms;

namespace Jalmevia.Views
{
    public partial class SearchProductV : ContentPage
    {
        SearchProductVM viewModel;
        public SearchProductV(Prodotto curProdotto)
        {
            InitializeComponent();
            BindingContext = viewModel = new SearchProductVM(curProdotto);
            // These are assigned after the view model is constructed, so its constructor cannot
            // rely on them.
            viewModel.Navigation = Navigation;
            viewModel.CurPage = this;
        }
        private void EntryAccessoriAttuatori_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            AccessoriAttuatoriListView.IsVisible = true;
            // The refresh indicator is closed at the end in every case, because the try/catch
            // keeps exceptions from skipping that line.
            AccessoriAttuatoriListView.BeginRefresh();
            try
            {
                var codiciTrovati = Enumerable.Empty<string>();
                // Filtering starts at three characters and matches each entry's value
                // case-insensitively as a substring, yielding keys.
                if (e.NewTextValue.Length >= 3)
                {
                    codiciTrovati = from i in viewModel.ElencoAccessoriAttuatori
                                 where i.Value.ToLower().Contains(e.NewTextValue.ToLower())
                                 select i.Key;
                }
                if (String.IsNullOrWhiteSpace(e.NewTextValue))
                {
                    AccessoriAttuatoriListView.IsVisible = false;
                }
                else
                {
                    if (codiciTrovati.Max().Length == 0)
                        AccessoriAttuatoriListView.IsVisible = false;
                    else
                    {
                        // The query is rebuilt here rather than reusing codiciTrovati; it runs
                        // only when the list view reads it.
                        AccessoriAttuatoriListView.ItemsSource = from i in viewModel.ElencoAccessoriAttuatori
                                                                 where i.Value.ToLower().Contains(e.NewTextValue.ToLower())
                                                                 select i.Key;

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while filtering hides the list instead of propagating.
                AccessoriAttuatoriListView.IsVisible = false;
            }

            AccessoriAttuatoriListView.EndRefresh();
        }

    }
}
