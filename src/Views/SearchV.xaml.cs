/*
 * Hosts a search view model as the page's binding context, gives it the page's navigation and the
 * page itself, forwards entry-completion events to its search commands, opens a login page
 * modally, and blocks the hardware back button.
 */
using System;
using Jalmevia.ViewModels;
using Jalmevia.CustomControls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace Jalmevia.Views
{
    public partial class SearchV : ContentPage
    {
        SearchVM viewModel;

        async void Login_Clicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushModalAsync(new LoginV());
        }

        public SearchV()
        {
            InitializeComponent();
            BindingContext = viewModel = new SearchVM();
            // The view model gets navigation and the page only after it is constructed, so its
            // constructor cannot use them.
            viewModel.Navigation = Navigation;
            viewModel.CurPage = this;
        }

        public SearchV(int idCategoriaPadre)
        {
            InitializeComponent();
            BindingContext = viewModel = new SearchVM(idCategoriaPadre);
            viewModel.Navigation = Navigation;
            viewModel.CurPage = this;
        }


        void OnCompletedCodiceProdotto(object sender, EventArgs e)
        {
            // The command runs with a null parameter.
            viewModel.SearchWithProductCodeCommand.Execute(null);
        }

        void OnCompletedNameProdotto(object sender, EventArgs e)
        {
            viewModel.SearchWithProductNameCommand.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so the page is not popped.
            return true;
        }
    }
}
