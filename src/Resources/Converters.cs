/*
 * Value converters for XAML bindings: each turns a bound value into text, a flag, an image or a
 * color. Six of them are one-way and throw NotSupportedException from ConvertBack;
 * InverseBooleanConverter negates in both directions, and AbilitaSeStatoNonAnnullatoConverter
 * leaves the source untouched. The two order-state converters and
 * AbilitaSeStatoNonAnnullatoConverter cast the value to EStatoOrdine, so they must be bound to
 * that enum. Language-dependent text is chosen from App.LangIsIT each time a conversion runs.
 */
using System;
using System.Globalization;
using Jalmevia.AppResources;
using Jalmevia.Models;
using Jalmevia.Models.Enums;
using Xamarin.Forms;

namespace Jalmevia.Resources
{
    public class UpperCaseConverter : IValueConverter
    {
        /// <summary>
        /// A null value stays null; otherwise its ToString is upper-cased with the current culture,
        /// not the culture passed in by the binding.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value?.ToString().ToUpper();

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class InverseBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Anything that is not true, including null or a non-boolean value, gives true.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    /// <summary>
    /// Il testo di Traduzioni che ha il nome dato come parametro, qualunque sia il valore.
    /// </summary>
    public class TraduzioniConverter : IValueConverter
    {
        /// <summary>
        /// The bound value is ignored; parameter must name a public instance property of
        /// Traduzioni, read from a new Traduzioni created on every call.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            typeof(Traduzioni).GetProperty((string)parameter).GetValue(new Traduzioni());

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class NomeProdottoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (value as Prodotto)?.Nome;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class GruppoMetadatiConverter : IValueConverter
    {
        /// <summary>
        /// Values that are not a ProdottoGruppiMetadati give null; the Italian or English name is
        /// picked from App.LangIsIT on each conversion.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is ProdottoGruppiMetadati gruppo ? (App.LangIsIT ? gruppo.gruppo_metadati_it : gruppo.gruppo_metadati_en) : null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class OrderStatusToImageConverter : IValueConverter
    {
        /// <summary>
        /// The enum name becomes part of the file name, e.g. Inviato gives OrdineInviato.png.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            ImageSource.FromFile($"Ordine{(EStatoOrdine)value}.png");

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class OrderStatusToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Inviato and Annullato each have their own color; every other state gets the default
            // hex color.
            switch ((EStatoOrdine)value)
            {
                case EStatoOrdine.Inviato: return Color.FromHex("#2E7D32");
                case EStatoOrdine.Annullato: return Color.Red;
                default: return Color.FromHex("#005FAA");
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }

    public class AbilitaSeStatoNonAnnullatoConverter : IValueConverter
    {
        /// <summary>
        /// Any state except Annullato enables the item.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => (EStatoOrdine)value != EStatoOrdine.Annullato;

        // MenuItem.IsEnabled si lega nei due versi: lo stato non cambia.
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}
