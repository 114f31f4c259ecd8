/*
 * Code-behind for a client list page that builds its view model, gives it the page and navigation,
 * and ends the list's refresh indicator once the view model reports loading has stopped.
 */
using Jalmevia.ViewModels;
using Xamarin.Forms;
using System.ComponentModel;

namespace Jalmevia.Views
{
    public partial class AnagraficaClientiV : ContentPage
    {
        AnagraficaClientiVM viewModel;
        public AnagraficaClientiV()
        {
			InitializeComponent();
            BindingContext = viewModel = new AnagraficaClientiVM();
            viewModel.CurPage = this;
            viewModel.Navigation = this.Navigation;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
		}

        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(viewModel.ClientiIsLoading))
            {
                // Only a change to false ends the refresh, so a load that is starting leaves the
                // indicator running.
                if (!viewModel.ClientiIsLoading)
                    ListaClienti.EndRefresh();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Clears any row left selected, so the list shows no selection when the page
            // reappears.
            ListaClienti.SelectedItem = null;
        }


    }
}
