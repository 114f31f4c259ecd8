/*
 * Maps a side-menu command parameter to an app navigation action. NavigateCommand runs
 * OnNavigateCommand, which matches the upper-cased key, then logs in or out, reopens the welcome
 * page, or switches tab through App.CurrentApp, and finally closes the sidebar.
 */
using System;
using Jalmevia.Common;
using Jalmevia.Models.Enums;
using Jalmevia.Views;

namespace Jalmevia.ViewModels
{
    public sealed class SideMenuVM : BaseVM
    {

        #region Commands
        
        public RelayCommand NavigateCommand { get; set; }

        #endregion
        


        public SideMenuVM()
        {
            this.NavigateCommand = new RelayCommand(OnNavigateCommand);
        }

    

        /// <summary>
        /// Declared async void to fit the command callback, so whoever runs the command does not
        /// wait for navigation to finish.
        /// </summary>
        private async void OnNavigateCommand(object obj)
        {
            // Null, non-string or blank parameters return here, before the sidebar is closed.
            if (!(obj is string navigationParam) || string.IsNullOrWhiteSpace(navigationParam))
                return;

            // Upper-casing makes matching case-insensitive: "home" and "Home" both reach the HOME
            // case.
            switch (navigationParam.ToUpper())
            {
                case "LOGIN":
                case "LOGOUT":
                    App.CurrentApp.LoginOrLogout();
                    break;

                case "CAMBIALINGUA":
                    await App.CurrentApp.GoToWelcomePage(true);
                    break;

                case "AGGIORNACATALOGO":
                    // LastUpdate is cleared before the tab switch, so it is already null when the
                    // Configuration tab opens.
                    App.LastUpdate = null;
                    await App.CurrentApp.GoToTab(EPages.Configuration, null, false, true, true);
                    break;

                case "DATIACCOUNT":
                    await App.CurrentApp.GoToTab(EPages.Configuration, new InformazioniAccountV(), false, true, true);
                    break;

                case "RIEPILOGOORDINI":
                    await App.CurrentApp.GoToTab(EPages.Archivio, new OrdersV(), false, true, true);
                    break;

                case "AGGIUNGICLIENTE":
                    await App.CurrentApp.GoToTab(EPages.Archivio, new AnagraficaClientiEditDetailV(new Models.Cliente()), false, true, true);
                    break;

                case "HOME":
                    await App.CurrentApp.GoToTab(EPages.Search, new SearchV(), true, true, true);
                    break;

                // Unknown keys do nothing here but still fall through to closing the sidebar.
                default:
                    break;
            }

            App.CurrentApp.ToggleSidebar(false);
            return;
        }
    }
}
