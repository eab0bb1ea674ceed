/*
 * Adds, removes and raises routed events for any DependencyObject, acting only when the object is
 * a UIElement and silently doing nothing otherwise.
 */
using System.Windows;

namespace ValleVex.ManagerShell.Views.ExplorerView.WpfExtensions
{
    public class RoutedEventHelper
    {
        public static void AddHandler(DependencyObject dependencyObject, RoutedEvent routedEvent, RoutedEventHandler handler)
        {
            if (dependencyObject is UIElement uiElement)
            {
                uiElement.AddHandler(routedEvent, handler);
            }
        }

        public static void RemoveHandler(DependencyObject dependencyObject, RoutedEvent routedEvent, RoutedEventHandler handler)
        {
            if (dependencyObject is UIElement uiElement)
            {
                uiElement.RemoveHandler(routedEvent, handler);
            }
        }

        public static void RaiseEvent(object originalSource, RoutedEvent routedEvent)
        {
            // An original source that is a content element, such as a Run inside text, is not a
            // UIElement, so no event is raised for it.
            var uiElement = originalSource as UIElement;
            if (uiElement == null)
            {
                return;
            }

            // The new args carry only the routed event; the raising element becomes their source.
            var newEventArgs = new RoutedEventArgs(routedEvent);
            uiElement.RaiseEvent(newEventArgs);
        }
    }
}
