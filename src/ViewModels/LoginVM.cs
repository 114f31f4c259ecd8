/*
 * Modal login: sends the credentials through the user store, saves the returned token and a Utente
 * built from it on App, lets App react to the access change, then closes. An exception from Login
 * stops the steps before App is updated or the page closes.
 */
using Jalmevia.Common;
using Jalmevia.Models;

namespace Jalmevia.ViewModels
{
    public class LoginVM : BaseVM
    {
        public string Email { get; set; }
        public string Password { get; set; }

        public RelayCommand LoginCommand { get; }
        public RelayCommand AnnullaCommand { get; }

        public LoginVM()
        {
            LoginCommand = new RelayCommand(async _ => await Esegui(async () =>
            {
                var token = await DataStore.Utenti.Login(Email, Password);
                App.CurToken = token;
                App.CurUser = new Utente(token);
                await App.CurrentApp.AccessoCambiato();
                await Navigation.PopModalAsync();
            }));
            AnnullaCommand = new RelayCommand(async _ => await Navigation.PopModalAsync());
        }
    }
}
