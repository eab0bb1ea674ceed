/*
 * Holds the data for one shell menu entry: text, click callback, image, and checked and enabled
 * state. A single shared Separator instance marks separators by reference, and the extension
 * helpers find an item by its callback and add a separator only where one is needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;

namespace ValleVex.ManagerShell.Interfaces
{
    public class ShellMenuItem
    {
        /// <summary>
        /// Created on first use and then reused, so separators can be found by reference
        /// comparison.
        /// </summary>
        private static ShellMenuItem _separator;

        public string Text { get; set; }
        public Action ClickCallback { get; set; }
        public BitmapImage Image { get; set; }
        public bool IsChecked { get; set; }
        public bool IsEnabled { get; set; }

        public ShellMenuItem(string text)
        {
            Text = text;
            // A text-only item has no callback, so it starts disabled.
            IsEnabled = false;
        }

        public ShellMenuItem(string text, Action clickCallback)
        {
            Text = text;
            ClickCallback = clickCallback;
            // An item is enabled exactly when it has a callback.
            IsEnabled = clickCallback != null;
        }

        public ShellMenuItem(string text, Action clickCallback, BitmapImage image)
            : this(text, clickCallback)
        {
            Image = image;
        }

        public ShellMenuItem(string text, Action clickCallback, bool enabled)
            : this(text, clickCallback)
        {
            // The explicit flag overrides the value derived from the callback; for example, a null
            // callback with enabled set to true gives an enabled item.
            IsEnabled = enabled;
        }

        public ShellMenuItem(string text, Action clickCallback, bool enabled, bool isChecked)
            : this(text, clickCallback, enabled)
        {
            IsChecked = isChecked;
        }

        public ShellMenuItem(string text, Action clickCallback, bool enabled, BitmapImage image)
            : this(text, clickCallback, enabled)
        {
            Image = image;
        }

        /// <summary>
        /// The call chain runs through the image overload, then the enabled overload, then the
        /// text-and-callback constructor, before IsChecked is set.
        /// </summary>
        public ShellMenuItem(string text, Action clickCallback, bool enabled, bool isChecked, BitmapImage image)
            : this(text, clickCallback, enabled, image)
        {
            IsChecked = isChecked;
        }

        /// <summary>
        /// The separator has null text and no callback, so it is disabled.
        /// </summary>
        public static ShellMenuItem Separator => _separator ?? (_separator = new ShellMenuItem(null, null));
    }

    public static class ShellMenuItemExtensions
    {
        public static ShellMenuItem FindItemFor(this IEnumerable<ShellMenuItem> menuItems, Action action)
        {
             // Delegate equality matches callbacks with the same target and method; null is
             // returned when no item matches.
             return menuItems.FirstOrDefault(item => item.ClickCallback == action);
        }

        public static void AddSeparatorIfNecessary(this IList<ShellMenuItem> menuItems)
        {
            // An empty list gets no separator, so a menu never starts with one.
            if (menuItems.Count == 0)
            {
                return;
            }
            // For example, [Open] becomes [Open, Separator], and a second call leaves it unchanged
            // because the last item is already the shared separator.
            if (menuItems.Last() != ShellMenuItem.Separator)
            {
                menuItems.Add(ShellMenuItem.Separator);
            }
        }
    }
}
