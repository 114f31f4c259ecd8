/*
 * Gradient welcome page backed by a WelcomeVM; when it appears with a language already set and not
 * opened to change language, it asks the view model to update the database and go to the main
 * page.
 */
namespace Jalmevia.Views
{
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Jalmevia.CustomControls;
    using Jalmevia.ViewModels;
    using System.Net.Http;
    using SQLite;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomeV : SelrotraGradientContentPage
    {
        WelcomeVM viewModel;



        public WelcomeV()
        {
            InitializeComponent();

            StartColor = Color.FromHex("#005FAA");
            EndColor = Color.FromHex("#7FBADE");

            // The view model receives this page and its Navigation so it can navigate on the
            // page's behalf.
            this.BindingContext = viewModel = new WelcomeVM();
            viewModel.Navigation = Navigation;
            viewModel.CurPage = this;

        }

        public WelcomeV(bool changeLanguage) 
            : this()
        {
            // Runs after this() has created viewModel; true stops OnAppearing from skipping ahead.
            viewModel.ChangeLanguage = changeLanguage;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (!string.IsNullOrWhiteSpace(App.CurLang) && !viewModel.ChangeLanguage)
            {
                await viewModel.UpdateDbAndGoToMainPage(true);
                
            }
        }

    }
}
