using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace ValleVex.Wpf.Controls.ValidationMessaging
{
    /// <summary>
    /// A small popup above an element (usually the OK button) telling the user that some input is
    /// invalid; one popup per element, open until HidePopupIfOpen or the given time has passed.
    /// </summary>
    public static class ValidationMessage
    {
        private const string Message = "Please correct the invalid input.";

        /// <summary>
        /// The weak table ties each popup to its element's lifetime without keeping the element
        /// alive, and gives one popup per element.
        /// </summary>
        private static readonly ConditionalWeakTable<UIElement, Popup> Popups = new ConditionalWeakTable<UIElement, Popup>();

        public static void ShowPopup(UIElement element)
        {
            GetPopup(element).IsOpen = true;
        }

        /// <summary>
        /// The timer ticks once: the handler stops it before closing the popup. HidePopupIfOpen can
        /// still close the popup earlier.
        /// </summary>
        public static void ShowPopup(UIElement element, int milliseconds)
        {
            var popup = GetPopup(element);
            popup.IsOpen = true;

            // Created on the element's dispatcher so Tick runs on the thread that owns the popup.
            var timer = new DispatcherTimer(DispatcherPriority.Normal, element.Dispatcher)
            {
                Interval = TimeSpan.FromMilliseconds(milliseconds)
            };
            timer.Tick += (sender, args) =>
            {
                timer.Stop();
                popup.IsOpen = false;
            };
            timer.Start();
        }

        public static void HidePopupIfOpen(UIElement element)
        {
            // TryGetValue rather than GetPopup, so hiding never builds a popup for an element that
            // never showed one.
            if (Popups.TryGetValue(element, out var popup) && popup.IsOpen)
            {
                popup.IsOpen = false;
            }
        }

        private static Popup GetPopup(UIElement element)
        {
            // The factory runs only on the first request for an element. StaysOpen keeps the popup
            // up when the user clicks elsewhere.
            return Popups.GetValue(element, e => new Popup
            {
                PlacementTarget = e,
                Placement = PlacementMode.Top,
                StaysOpen = true,
                AllowsTransparency = true,
                Child = new Border
                {
                    Background = SystemColors.InfoBrush,
                    BorderBrush = Brushes.Red,
                    BorderThickness = new Thickness(1),
                    Padding = new Thickness(6, 3, 6, 3),
                    Child = new TextBlock { Text = Message, Foreground = SystemColors.InfoTextBrush }
                }
            });
        }
    }
}
