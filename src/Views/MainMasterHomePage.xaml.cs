/*
 * Root master-detail page that puts a side menu in the master pane and MainPage in the detail
 * pane, shown in popover mode. Disposing it disposes the side menu it created; MainPage is not
 * disposed here.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Jalmevia.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed class MainMasterHomePage : MasterDetailPage, IDisposable
	{
        /// <summary>
        /// Kept in a field so that Dispose reaches the same menu instance that was set as Master.
        /// </summary>
        SideMenuV SideMenu;
     
        MainPage DetailPage;

        public MainMasterHomePage()
		{
            this.SideMenu = new SideMenuV() { Title = "Menù", Icon = "Menu.png" };
            this.Master = SideMenu;
      
            DetailPage = new MainPage();
            this.Detail = DetailPage;
            // Popover makes the menu slide over the detail page instead of sitting beside it.
            this.MasterBehavior = MasterBehavior.Popover;
        }
       
        public void Dispose()
        {                                   
            this.SideMenu.Dispose();
        }

       
    }
}
