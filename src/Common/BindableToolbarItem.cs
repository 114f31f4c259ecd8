using Xamarin.Forms;

namespace Jalmevia.Common
{
    /// <summary>
    /// ToolbarItem con IsVisible: se nascosto è tolto dalla barra della sua pagina e rimesso quando
    /// torna visibile.
    /// </summary>
    public class BindableToolbarItem : ToolbarItem
    {
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(
            nameof(IsVisible), typeof(bool), typeof(BindableToolbarItem), true, propertyChanged: OnIsVisibleChanged);

        Page page;

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        static void OnIsVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var item = (BindableToolbarItem)bindable;
            item.page = item.Parent as Page ?? item.page;
            if (item.page == null) return;

            // Fuori dall'evento della barra che ha assegnato il BindingContext.
            Device.BeginInvokeOnMainThread(() =>
            {
                var items = item.page.ToolbarItems;
                if (item.IsVisible && !items.Contains(item))
                {
                    items.Add(item);
                }
                else if (!item.IsVisible && items.Contains(item))
                {
                    // Tolto dalla pagina perderebbe il contesto ereditato, e con esso il binding.
                    var context = item.BindingContext;
                    items.Remove(item);
                    item.BindingContext = context;
                }
            });
        }
    }
}
