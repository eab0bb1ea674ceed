/*
 * Attached property IsClickServiceUsed. When set to true on a UIElement, it creates a ClickService
 * hooked to that element's preview mouse events. The service's delayed single clicks and double
 * clicks are then raised again as the bubbling routed events SingleClick and DoubleClick. These
 * are raised on the original source of the mouse event, so handlers added through
 * AddSingleClickHandler or AddDoubleClickHandler on that element or any ancestor receive them.
 */
using System.Windows;
using System.Windows.Input;

namespace ValleVex.ManagerShell.Views.ExplorerView.WpfExtensions
{
    public class ClickExtension
    {
        public static readonly DependencyProperty IsClickServiceUsedProperty =
            DependencyProperty.RegisterAttached(
                "IsClickServiceUsed",
                typeof(bool),
                typeof(ClickExtension),
                new UIPropertyMetadata(false, HandleIsClickServiceUsedChanged));
        
        public static void SetIsClickServiceUsed(UIElement element, bool value)
        {
            element.SetValue(IsClickServiceUsedProperty, value);
        }

        public static bool GetIsClickServiceUsed(UIElement element)
        {
            return (bool)element.GetValue(IsClickServiceUsedProperty);
        }

        private static void HandleIsClickServiceUsedChanged(DependencyObject target,
            DependencyPropertyChangedEventArgs e)
        {
            // Targets that are not a UIElement have no mouse events to hook and are ignored.
            var uiElement = target as UIElement;
            if (uiElement == null)
            {
                return;
            }

            if ((bool) e.NewValue)
            {
                RegisterEvents(uiElement);
            }
            else
            {
                UnregisterEvents();
            }
        }

        private static void RegisterEvents(UIElement uiElement)
        {
            // The service is not stored; the element's event subscriptions keep it reachable for
            // as long as the element is.
            var clickService = ClickService.CreateWithEventRegistration(uiElement);
            clickService.SingleClick += OnSingleClick;
            clickService.DoubleClick += OnDoubleClick;
        }

        private static void UnregisterEvents()
        {
        }

        private static void OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The mouse event args are not passed on; handlers get a plain RoutedEventArgs for
            // DoubleClickEvent, raised from the element that was clicked.
            RoutedEventHelper.RaiseEvent(e.OriginalSource, DoubleClickEvent);
        }

        private static void OnSingleClick(object sender, MouseButtonEventArgs e)
        {
            RoutedEventHelper.RaiseEvent(e.OriginalSource, SingleClickEvent);
        }

        /// <summary>
        /// Bubble routing lets a container such as a list handle clicks raised on the elements
        /// inside its items.
        /// </summary>
        public static readonly RoutedEvent SingleClickEvent = EventManager.RegisterRoutedEvent(
            "SingleClick",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(ClickExtension));

        public static void AddSingleClickHandler(DependencyObject dependencyObject, RoutedEventHandler handler)
        {
            RoutedEventHelper.AddHandler(dependencyObject, SingleClickEvent, handler);
        }

        public static void RemoveSingleClickHandler(DependencyObject dependencyObject, RoutedEventHandler handler)
        {
            RoutedEventHelper.RemoveHandler(dependencyObject, SingleClickEvent, handler);
        }

        public static readonly RoutedEvent DoubleClickEvent = EventManager.RegisterRoutedEvent(
            "DoubleClick",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(ClickExtension));

        public static void AddDoubleClickHandler(DependencyObject dependencyObject, RoutedEventHandler handler)
        {
            RoutedEventHelper.AddHandler(dependencyObject, DoubleClickEvent, handler);
        }

        public static void RemoveDoubleClickHandler(DependencyObject dependencyObject, RoutedEventHandler handler)
        {
            RoutedEventHelper.RemoveHandler(dependencyObject, DoubleClickEvent, handler);
        }
    }
}
