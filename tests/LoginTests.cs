/*
 * Checks login across the app: a wrong password shows an error in the chosen language, a right one
 * switches every page's logged-in state and toolbar, the login survives a restart, and logout
 * clears the token and the cached customers. State is read both from view models and from App's
 * static members.
 */
using System.Linq;
using System.Threading.Tasks;
using Jalmevia.Common;
using Jalmevia.Host;
using Jalmevia.Models.Enums;
using Jalmevia.ViewModels;
using Jalmevia.Views;
using Xamarin.Forms;
using Xunit;

namespace Jalmevia.Tests
{
    public class LoginTests : AppTest
    {
        [Fact]
        public async Task LoginSwitchesEveryPageAndSurvivesARestartUntilLogout()
        {
            await StartInItalian();
            var search = await ShownVM<SearchV, SearchVM>();
            // Opens the archive tab without logging in, so the archive starts logged out.
            await Ui(() => App.CurrentApp.GoToTab(EPages.Archivio, null, false, false, false));
            var archive = await ShownVM<AnagraficheV, AnagraficheVM>();
            Assert.False(archive.IsLoggedIn);
            Assert.Equal("Login", archive.LoginOrLogOutActionText);

            await Login(password: "wrong");
            var login = await ShownVM<LoginV, LoginVM>();
            await Until(() => login.Errore, "login error");
            Assert.Equal("E-mail o password errati", login.ErroreTxt);
            // The same login page is retried with only the password corrected.
            await Ui(() => login.Password = "password1");
            await Tap("LOGIN");
            await Shown<AnagraficheV>();
            Assert.True(archive.IsLoggedIn);
            // The search page built earlier also shows Logout, so login reaches pages already
            // open.
            Assert.Equal("Logout", search.LoginOrLogOutActionText);
            Assert.Equal("Mario Rossi", App.CurUser.NomeUtente);

            await Tap("CLIENTI");
            var customers = await Shown<AnagraficaClientiV>();
            // Logged in, the customer list gains exactly one toolbar item.
            await Until(() => customers.ToolbarItems.Count == 1, "one toolbar item");
            Assert.Equal("Aggiungi", customers.ToolbarItems.Single().Text);

            await Tap("Menù");
            await Tap("DATI ACCOUNT");
            var account = (Models.Utente)(await Shown<InformazioniAccountV>()).BindingContext;
            Assert.Equal(("Mario Rossi", "mario.rossi@example.com", true), (account.NomeUtente, account.Email, account.Avanzato));

            // A restart must land on the search page with the user still logged in.
            await Start();
            await Shown<SearchV>();
            Assert.Equal("mario.rossi@example.com", App.CurUser.Email);
            await Tap("Menù");
            var menu = await ShownVM<SideMenuV, SideMenuVM>();
            Assert.True(menu.IsLoggedIn);
            var switched = false;
            menu.PropertyChanged += (s, e) => switched |= e.PropertyName == "";
            await Tap("LOGOUT");
            await Until(() => switched, "pages switched");
            Assert.False(menu.IsLoggedIn);
            Assert.Null(App.CurToken);
            // Logout also empties the local customer store.
            Assert.Empty(await DependencyService.Get<Services.IJalmeviaDataStore>().Clienti.GetItemsAsync());
        }

        [Fact]
        public async Task AWrongPasswordIsToldInTheCurrentLanguage()
        {
            await Start();
            await Tap("ENGLISH VERSION");
            await Shown<SearchV>();
            await Login(password: "wrong");
            var login = await ShownVM<LoginV, LoginVM>();
            await Until(() => login.Errore, "login error");
            // With English chosen at start, the same wrong password gives the English message.
            Assert.Equal("Wrong e-mail or password", login.ErroreTxt);
        }
    }
}
