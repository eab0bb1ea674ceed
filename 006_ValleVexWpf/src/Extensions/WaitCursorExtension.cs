/*
 * Provides an attached bool property that binds a FrameworkElement's Cursor to the
 * InLongRunningOperation property of its DataContext through BooleanToCursorConverter. Changing
 * the property only subscribes to Loaded. The binding itself is made when the element loads, using
 * the DataContext it has at that moment.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using ValleVex.Utils;
using ValleVex.Wpf.Converters;

namespace ValleVex.Wpf.Extensions
{
    public static class WaitCursorExtension
    {
        public static readonly DependencyProperty IsWaitCursorSupportedProperty;

        static WaitCursorExtension()
        {
            // Defaults to false. Each change of value runs the callback that subscribes to Loaded.
            IsWaitCursorSupportedProperty = DependencyProperty.RegisterAttached(
                "IsWaitCursorSupported",
                typeof(bool),
                typeof(WaitCursorExtension),
                new UIPropertyMetadata(false, OnIsWaitCursorSupportedPropertyChanged));
        }

        public static bool GetIsWaitCursorSupported(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsWaitCursorSupportedProperty);
        }

        public static void SetIsWaitCursorSupported(DependencyObject obj, bool value)
        {
            obj.SetValue(IsWaitCursorSupportedProperty, value);
        }

        private static void OnIsWaitCursorSupportedPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            // The cast throws if the property is attached to an element that is not a
            // FrameworkElement.
            var element = (FrameworkElement)dependencyObject;
            // Removing before adding keeps the handler subscribed once, however often the property
            // changes.
            element.Loaded -= OnFrameworkElementLoaded;
            element.Loaded += OnFrameworkElementLoaded;
        }

        private static void OnFrameworkElementLoaded(object sender, RoutedEventArgs e)
        {
            var element = (FrameworkElement)sender;
            // The path comes from an expression on ILongRunning, so it follows renames of that
            // property. Source is fixed at load time, so a later change of DataContext is not
            // picked up.
            var binding =
                new Binding(
                    PropertyHelper<ILongRunning>.GetPropertyName(x => x.InLongRunningOperation))
                {
                    Mode = BindingMode.OneWay,
                    Source = element.DataContext,
                    Converter = new BooleanToCursorConverter()
                };
            // This replaces any local Cursor value or existing Cursor binding on the element.
            element.SetBinding(FrameworkElement.CursorProperty, binding);
        }
    }
}
