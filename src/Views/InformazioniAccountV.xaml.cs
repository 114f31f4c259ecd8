/*
 * Shows the data of App.CurUser, bound directly with no view model, as it is when the page is
 * built.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Jalmevia.Views
{
    /// <summary>
    /// I dati dell'utente entrato.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformazioniAccountV : ContentPage
    {
        public InformazioniAccountV()
        {
            InitializeComponent();
            BindingContext = App.CurUser;
        }
    }
}
