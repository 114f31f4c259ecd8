/*
 * Page bound to a new AnagraficheVM, which receives the page and its Navigation; hardware back
 * presses are ignored.
 */
using Xamarin.Forms;
using Jalmevia.ViewModels;
using Jalmevia.Resources;
namespace Jalmevia.Views
{
    public partial class AnagraficheV : ContentPage
    {
        AnagraficheVM viewModel;

        public AnagraficheV()
        {
			InitializeComponent();
			BindingContext = viewModel = new AnagraficheVM();
			viewModel.CurPage = this;
			viewModel.Navigation = Navigation;
        }

		protected override bool OnBackButtonPressed()
		{
			// True marks the press handled, so the page stays open.
			return true;
		}
	}
}
