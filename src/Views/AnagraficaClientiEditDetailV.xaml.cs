/*
 * Page for editing a customer: each constructor builds and binds its own view model, gives it the
 * customer, the page and its navigation, and two overloads also set a previous detail page or a
 * modal flag.
 */
using Jalmevia.Models;
using Jalmevia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Jalmevia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AnagraficaClientiEditDetailV : ContentPage
    {
        AnagraficaClientiEditDetailVM viewModel;

        public AnagraficaClientiEditDetailV(Cliente curCliente)
        {
            InitializeComponent ();
            BindingContext = viewModel = new AnagraficaClientiEditDetailVM();
            viewModel.CurCliente = curCliente;
            viewModel.CurPage = this;
            viewModel.Navigation = Navigation; 
        }

        /// <summary>
        /// Chaining to the base constructor guarantees viewModel exists before PrevDetailPage is
        /// assigned.
        /// </summary>
        public AnagraficaClientiEditDetailV(Cliente curCliente, Page ClientiDetailV) : this(curCliente)
        {
            viewModel.PrevDetailPage = ClientiDetailV;
        }

        public AnagraficaClientiEditDetailV(Cliente curCliente, bool isModal) : this(curCliente)
        {

            viewModel.IsModal = isModal; 
        } 
    }
}
