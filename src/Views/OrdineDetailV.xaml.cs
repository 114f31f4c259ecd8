/*
 * Shows an order through OrdineDetailVM, which gets this page and its Navigation.
 */
using Jalmevia.Models;
using Jalmevia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Jalmevia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrdineDetailV : ContentPage
    {
        OrdineDetailVM viewModel;

        public OrdineDetailV(Ordine curOrdine)
        {
            InitializeComponent();
            BindingContext = viewModel = new OrdineDetailVM(curOrdine);
            viewModel.CurPage = this;
            viewModel.Navigation = Navigation;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Clearing the selection each time the page returns lets the same cart be tapped
            // again.
            ListaCarrelli.SelectedItem = null;
        }
    }
}
