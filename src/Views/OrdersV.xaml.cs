/*
 * Code-behind for a Xamarin.Forms order-list page bound to an OrdersVM. The constructor hands the
 * view model this page and its Navigation. It then watches IsRunning to stop the list's refresh
 * spinner, and clears row selection.
 */
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Jalmevia.Models;
using Jalmevia.Common;
using Jalmevia.ViewModels;
using Newtonsoft.Json;
using Jalmevia.CustomControls;

namespace Jalmevia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrdersV : ContentPage
    {
        OrdersVM viewModel;
        private void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
        /// <summary>
        /// Passes false as mostraSoloCestinati.
        /// </summary>
        public OrdersV() : this(false)
        {
        }
        public OrdersV(bool mostraSoloCestinati)
        {
            InitializeComponent();
            BindingContext = viewModel = new OrdersVM(mostraSoloCestinati);
            viewModel.Navigation = Navigation;
            viewModel.CurPage = this;
            viewModel.SoloCestinati = mostraSoloCestinati;
            // Subscribed after setup, so changes raised earlier in construction are not seen.
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }
        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // EndRefresh runs only when IsRunning changes to false.
            if (e.PropertyName == "IsRunning" && !viewModel.IsRunning)
            {
                ListaOrdini.EndRefresh();
            }

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Clears any selection still showing when the page reappears.
            ListaOrdini.SelectedItem = null;
        }
    }
}
