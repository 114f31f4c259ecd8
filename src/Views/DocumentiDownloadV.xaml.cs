/*
 * Code-behind for a page that binds a list, ElencoPdf, to a view model built from the given
 * product and gives that view model the page and its navigation. It watches the view model's
 * IsRunning to stop the list's refresh indicator, and clears the list selection when the page
 * appears and after each tap.
 */
using System.ComponentModel;
using Jalmevia.Models;
using Jalmevia.ViewModels;
using Xamarin.Forms;

namespace Jalmevia.Views;

public partial class DocumentiDownloadV : ContentPage
{
    private DocumentiDownloadVM viewModel;

    public DocumentiDownloadV(Prodotto curProdotto)
    {
        BindingContext = viewModel = new DocumentiDownloadVM(curProdotto);
        InitializeComponent();
        viewModel.CurPage = this;
        viewModel.Navigation = Navigation;
        viewModel.PropertyChanged += ViewModel_PropertyChanged;
    }

    private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "IsRunning")
        {
            if (!viewModel.IsRunning)
            {
                // Runs only when IsRunning turns false, ending the list's refresh indicator.
                ElencoPdf.EndRefresh();
            }
        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        ElencoPdf.SelectedItem = null;
    }

    public void ElencoPdf_ItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
        if (e.SelectedItem != null)
        {
            // Clearing raises ItemSelected again with null, which the check above ignores.
            ElencoPdf.SelectedItem = null;
        }
    }
}
