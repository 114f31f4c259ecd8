/*
 * Code-behind for a detail page whose view model is built either from a ProdottoGruppiMetadati or
 * from a Prodotto. The view model gets this page and its Navigation. When its IsRunning property
 * turns false, the page stops the Refresher spinner.
 */
namespace Jalmevia.Views {
    public partial class GruppoMetadatiProdottoDetailV : Xamarin.Forms.ContentPage {
        private Jalmevia.ViewModels.GruppoMetadatiProdottoDetailVM viewModel;
        private void Handle_Navigating(object sender, Xamarin.Forms.WebNavigatingEventArgs e) {
            // A Url such as "x/local_target" is cut after the first "local_", so Utility.OpenUrl
            // gets "target". Cancelling keeps the web view from loading the original Url.
            if (e.Url.Contains("local_")) {
                int inizio = e.Url.IndexOf("local_");
                Utility.OpenUrl(e.Url.Remove(0, inizio + "local_".Length));
                e.Cancel = true;
            }
        }
        public GruppoMetadatiProdottoDetailV(Jalmevia.Models.ProdottoGruppiMetadati curProdottoGruppoMetadati) {
            // The view model is bound before InitializeComponent runs, so the XAML bindings are
            // created against it.
            base.BindingContext = viewModel = new Jalmevia.ViewModels.GruppoMetadatiProdottoDetailVM(curProdottoGruppoMetadati);
            viewModel.CurPage = this;
            viewModel.Navigation = base.Navigation;
            InitializeComponent();
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }
        public GruppoMetadatiProdottoDetailV(Jalmevia.Models.Prodotto curProdotto) {
            base.BindingContext = viewModel = new Jalmevia.ViewModels.GruppoMetadatiProdottoDetailVM(curProdotto);
            viewModel.CurPage = this;
            viewModel.Navigation = base.Navigation;
            InitializeComponent();
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            // Other property changes are ignored.
            if (e.PropertyName=="IsRunning" && viewModel.IsRunning==false) {
                Refresher.IsRefreshing=false;
            }
        }
    }
}
