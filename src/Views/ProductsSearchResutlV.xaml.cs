/*
 * Code-behind for a page listing products through a ProductSearchResultVM view model. Every
 * constructor creates the view model, gives it this page and its navigation, and listens for
 * IsRunning to stop the list's refresh spinner. The overloads then set a category id or a name
 * filter.
 */
using System;
using System.ComponentModel;
using Jalmevia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Jalmevia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductsSearchResutlV : ContentPage
    {
        private ProductSearchResultVM viewModel;

        public ProductsSearchResutlV()
        {
            this.InitializeComponent();
            this.BindingContext = viewModel = new ProductSearchResultVM();

            viewModel.Navigation = this.Navigation;
            viewModel.CurPage = this;

            viewModel.PropertyChanged += ViewModel_PropertyChanged;

        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The spinner is cleared only when IsRunning changes to false.
            if (e.PropertyName == "IsRunning" && !viewModel.IsRunning)
            {
                ElencoProdotti.IsRefreshing = false;
            }
        }

        public ProductsSearchResutlV(int idCategoria)
            : this()
        {
            // Runs after the chained parameterless constructor, so viewModel already exists.
            this.viewModel.IdCategoria = idCategoria;
        }

        public ProductsSearchResutlV(String productNameFilter)
            : this()
        {
            this.viewModel.ProductFilter = productNameFilter;
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Clearing the selection lets the same row be selected again after returning to this
            // page.
            ElencoProdotti.SelectedItem = null;
        }



    }
}
