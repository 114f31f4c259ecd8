/*
 * Shows one product through an InfoProductVM that it binds and gives its own page and Navigation,
 * then watches IsRunning to stop the CurGruppo refresh spinner.
 */
using Jalmevia.Models;
using Jalmevia.ViewModels;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Jalmevia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoProductV : ContentPage
    {
        InfoProductVM viewModel;

        public InfoProductV(Prodotto curProdotto)
        {
            // The view model is set before InitializeComponent, so the XAML bindings find it as
            // soon as they load.
            BindingContext = viewModel = new InfoProductVM(curProdotto);
            InitializeComponent();
            viewModel.CurPage = this;
            viewModel.Navigation = this.Navigation;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsRunning")
            {
                // Only the change to false clears the spinner; IsRunning turning true never starts
                // it here.
                if (viewModel.IsRunning == false)
                {
                    CurGruppo.IsRefreshing = false;
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Clearing the selection each time the page appears means an item chosen before
            // navigating away is no longer selected on return.
            CurGruppo.SelectedItem = null;
        }

    }
}
