/*
 * Side-menu page code-behind that builds its view model as the binding context, gives it the page
 * and its navigation, and disposes it along with the page.
 */
using System;
using Jalmevia.ViewModels;

namespace Jalmevia.Views
{
    public partial class SideMenuV : Xamarin.Forms.ContentPage, IDisposable
    {
        SideMenuVM viewModel;

        public SideMenuV()
        {
            InitializeComponent();

            BindingContext = viewModel = new SideMenuVM();
            viewModel.Navigation = Navigation;
            viewModel.CurPage = this;
        }

        public void Dispose()
        {
            if (viewModel != null)
            {
                viewModel.Dispose();
            }
            // Clearing the field makes any later Dispose call skip the view model.
            viewModel = null;
        }
    }
}
