// Stand-in for the device's screen and its user: it shows the page on top (enabling it and sending
// Appearing and Disappearing as the platform renderers do, and printing its type and title), shows alerts and
// action sheets until they are answered, and taps what the user names.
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

        /// <summary>
        /// Taps the button, toolbar item or menu entry of the page on top whose text is the one
        /// given (any case), or opens the side menu by its title. Returns false if there is none.
        /// </summary>
        public static bool Tap(string text)
        {
            bool Is(string shown) => string.Equals(shown?.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase);

            if (Application.Current?.MainPage is MasterDetailPage home && Is(home.Master.Title))
            {
                home.IsPresented = true;
                return true;
            }
            var item = Shown?.ToolbarItems.FirstOrDefault(x => Is(x.Text));
            if (item != null)
            {
                ((IMenuItemController)item).Activate();
                return true;
            }
            foreach (var element in Visible(Shown))
            {
                // A menu entry is a label with a transparent button over it.
                var button = element is Button b && Is(b.Text) ? b
                    : element is Label label && Is(label.Text) ? Visible(label.Parent as Element).OfType<Button>().FirstOrDefault()
                    : null;
                if (button != null && button.IsEnabled)
                {
                    ((IButtonController)button).SendClicked();
                    return true;
                }
            }
            return false;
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
