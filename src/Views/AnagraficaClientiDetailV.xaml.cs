/*
 * A page creates its own view model, binds to it, and hands it the page and its navigation; an
 * overload also sets the client.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Jalmevia.ViewModels;

namespace Jalmevia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnagraficaClientiDetailV : ContentPage
    {
        private AnagraficaClientiDetailVM viewModel;

        public AnagraficaClientiDetailV ()
		{
			InitializeComponent ();
            BindingContext = viewModel = new AnagraficaClientiDetailVM();
            viewModel.CurPage = this;
            viewModel.Navigation = this.Navigation;
		}

        /// <summary>
        /// Runs the parameterless constructor first, so viewModel exists before CurCliente is
        /// assigned.
        /// </summary>
        public AnagraficaClientiDetailV (Models.Cliente curCliente) : this()
        {
            viewModel.CurCliente = curCliente;
        }
	}
}
