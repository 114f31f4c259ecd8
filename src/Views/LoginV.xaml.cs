/*
 * Hosts LoginVM, giving it this page and its Navigation so the view model can use them.
 */
using Jalmevia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Jalmevia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginV : ContentPage
    {
        LoginVM viewModel;

        public LoginV()
        {
            InitializeComponent();
            BindingContext = viewModel = new LoginVM();
            viewModel.CurPage = this;
            viewModel.Navigation = Navigation;
        }
    }
}
