/*
 * Modal page for picking a delivery date and writing it into the cart it was given. The page is
 * its own binding context, and DataConsegna raises change notifications when it is set. Ok stores
 * the date in CurCarrello, sets OkCommandClicked and closes the page. Cancel only closes it, so
 * the flag stays false and tells confirmation apart from cancellation.
 */
using Jalmevia.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Jalmevia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DateSelectorV : ContentPage
    {
        public bool OkCommandClicked { get; set; }

        public Carrello CurCarrello { get; set; }

        public Command OkCommand { get; set; }
        public Command CancelCommand { get; set; }

        public DateSelectorV()
        {
            this.OkCommand = new Command(this.OnOkCommand);
            this.CancelCommand = new Command(OnCancelCommand);
            this.OkCommandClicked = false;
            InitializeComponent();
            // Binding to itself lets the XAML reach the commands, MinDate and DataConsegna
            // directly.
            this.BindingContext = this;
        }

        /// <summary>
        /// Evaluated on each read, so the lower bound is always the current day.
        /// </summary>
        public DateTime MinDate => System.DateTime.Today;

        /// <summary>
        /// Has no change notification, so bindings will not see a later login or logout.
        /// </summary>
        public bool IsLoggedIn => App.CurToken != null;

        private void OnOkCommand(object obj)
        {
            this.OkCommandClicked = true;
            // CurCarrello must be assigned before Ok runs, because it is dereferenced here.
            this.CurCarrello.DataConsegna = DataConsegna;
            // The pop is not awaited, so this method returns before the page is closed.
            this.Navigation.PopModalAsync();                      
        }

        private void OnCancelCommand(object obj)
        {
            this.Navigation.PopModalAsync();           
        }

        /// <summary>
        /// Holds default(DateTime) until a value is set.
        /// </summary>
        DateTime dataConsegna;
        public DateTime DataConsegna
        {
            get { return dataConsegna; }
            set
            {
                dataConsegna = value;
                OnPropertyChanged();
            }
        }
    }
}
