// Stand-in for the device's screen and its user: it shows the page on top (enabling it and
// sending Appearing and Disappearing as the platform renderers do, and printing its type and
// title), shows alerts and action sheets until they are answered, and does what the user names:
// a tap or a typed field.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Jalmevia.Host
{
    public static class Screen
    {
        static readonly object user = new object();
        static Action<string> answer;

        /// <summary>The page on top.</summary>
        public static Page Shown { get; private set; }

        /// <summary>The open alert or action sheet, as shown; null when none is open.</summary>
        public static string Dialog { get; private set; }

        static Screen()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(user, Page.AlertSignalName, (page, args) =>
                Show($"{args.Title}: {args.Message} [{args.Accept}|{args.Cancel}]", text => args.SetResult(text == args.Accept)));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(user, Page.ActionSheetSignalName, (page, args) =>
                Show($"{args.Title}: [{string.Join("|", args.Buttons)}|{args.Cancel}]", args.SetResult));
        }

        static void Show(string dialog, Action<string> onAnswer)
        {
            Dialog = dialog;
            answer = onAnswer;
            Console.WriteLine($"[dialog] {dialog}");
        }

        /// <summary>Answers the open dialog with the text of one of its buttons.</summary>
        public static void Answer(string text)
        {
            var onAnswer = answer;
            Dialog = null;
            answer = null;
            onAnswer(text);
        }

        /// <summary>
        /// Shows the page now on top, until that no longer changes.
        /// </summary>
        public static void Update()
        {
            for (var page = OnTop(); page != Shown; page = OnTop())
            {
                Shown?.SendDisappearing();
                Shown = page;
                Console.WriteLine($"[page] {page?.GetType().Name}: {page?.Title}");
                if (page == null) continue;
                // A page shown has its renderer: alerts it asked for before now come up.
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            }
        }

        static Page OnTop()
        {
            var main = Application.Current?.MainPage;
            var page = main?.Navigation.ModalStack.LastOrDefault() ?? main;
            while (true)
            {
                var inner = page is MasterDetailPage home ? (home.IsPresented ? home.Master : home.Detail)
                    : page is IPageContainer<Page> container ? container.CurrentPage
                    : null;
                if (inner == null) return page;
                page = inner;
            }
        }

        static bool Same(string shown, string text) => string.Equals(shown?.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Does what the user names on the page on top (any case): "field=value" types the value
        /// into the entry with that placeholder and presses Enter, or picks it in the picker with
        /// that title; a text taps the button, toolbar item, menu entry or list row that shows it;
        /// a tab's title opens the tab and the side menu's title opens the menu; "row>action" long-presses
        /// the list row that shows row and taps its context action, if enabled. Returns false if there is nothing to do it on.
        /// </summary>
        public static bool Tap(string text)
        {
            var field = text.Split('=', 2);
            if (field.Length == 2)
            {
                var entry = Visible(Shown).OfType<Entry>().FirstOrDefault(x => Same(x.Placeholder, field[0]));
                var picker = Visible(Shown).OfType<Picker>().FirstOrDefault(x => Same(x.Title, field[0]));
                if (entry != null)
                {
                    entry.Text = field[1];
                    ((IEntryController)entry).SendCompleted();
                }
                else if (picker != null)
                {
                    picker.SelectedIndex = picker.Items.IndexOf(picker.Items.FirstOrDefault(x => Same(x, field[1])));
                }
                return entry != null || picker != null;
            }

            if (Application.Current?.MainPage is MasterDetailPage home)
            {
                var tabs = (MultiPage<Page>)home.Detail;
                var tab = tabs.Children.FirstOrDefault(x => Same(x.Title, text));
                if (tab != null) tabs.CurrentPage = tab;
                var menu = Same(home.Master.Title, text);
                if (menu) home.IsPresented = true;
                if (tab != null || menu) return true;
            }
            var item = Shown?.ToolbarItems.FirstOrDefault(x => Same(x.Text, text));
            if (item != null)
            {
                ((IMenuItemController)item).Activate();
                return true;
            }
            var rowAction = text.Split('>', 2);
            foreach (var element in Visible(Shown))
            {
                // A menu entry is a label with a transparent button over it.
                var button = element is Button b && Same(b.Text, text) ? b
                    : element is Label label && Same(label.Text, text) ? Visible(label.Parent as Element).OfType<Button>().FirstOrDefault()
                    : null;
                if (button != null && button.IsEnabled)
                {
                    ((IButtonController)button).SendClicked();
                    return true;
                }
                // A list makes its rows as they come into view: here all of them.
                var row = element is ListView list ? Rows(list).FirstOrDefault(cell =>
                    Visible(cell).Any(x => x is TextCell t && Same(t.Text, rowAction[0]) || x is Label l && Same(l.Text, rowAction[0]))) : null;
                if (row != null && rowAction.Length == 2)
                {
                    var action = row.ContextActions.FirstOrDefault(x => Same(x.Text, rowAction[1]) && x.IsEnabled);
                    ((IMenuItemController)action)?.Activate();
                    return action != null;
                }
                if (row != null)
                {
                    ((ListView)element).SelectedItem = row.BindingContext;
                    return true;
                }
            }
            return false;
        }

        static IEnumerable<Cell> Rows(ListView list)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            return list.IsGroupingEnabled ? Enumerable.Range(0, cells.Count).SelectMany(i => cells.GetGroup(i)) : cells;
        }

        static IEnumerable<Element> Visible(Element element)
        {
            if (element == null || element is VisualElement v && !v.IsVisible) yield break;
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                foreach (var descendant in Visible(child))
                    yield return descendant;
        }
    }
}
