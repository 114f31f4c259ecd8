using Xamarin.Forms;

namespace Jalmevia.CustomControls
{
    /// <summary>
    /// Entry con i bordi arrotondati (disegnati dal renderer della piattaforma).
    /// </summary>
    public class SelrotraRoundedEntry : Entry
    {
        public static readonly BindableProperty BorderRadiusProperty =
            BindableProperty.Create(nameof(BorderRadius), typeof(int), typeof(SelrotraRoundedEntry), 0);

        public int BorderRadius
        {
            get => (int)GetValue(BorderRadiusProperty);
            set => SetValue(BorderRadiusProperty, value);
        }
    }

    /// <summary>
    /// Picker con lo stile dell'app (dato dal renderer della piattaforma).
    /// </summary>
    public class SelrotraPicker : Picker
    {
    }

    /// <summary>
    /// Pagina con lo sfondo sfumato da StartColor a EndColor (disegnato dal renderer della
    /// piattaforma).
    /// </summary>
    public class SelrotraGradientContentPage : ContentPage
    {
        public static readonly BindableProperty StartColorProperty =
            BindableProperty.Create(nameof(StartColor), typeof(Color), typeof(SelrotraGradientContentPage), Color.Default);

        public static readonly BindableProperty EndColorProperty =
            BindableProperty.Create(nameof(EndColor), typeof(Color), typeof(SelrotraGradientContentPage), Color.Default);

        public Color StartColor
        {
            get => (Color)GetValue(StartColorProperty);
            set => SetValue(StartColorProperty, value);
        }

        public Color EndColor
        {
            get => (Color)GetValue(EndColorProperty);
            set => SetValue(EndColorProperty, value);
        }
    }
}
