/*
 * Displays a bound double as formatted text: setting DoublePath binds Text one-way through a
 * per-instance converter, and NrOfDecimals adjusts that converter's decimal count.
 */
using ValleVex.Wpf.Converters;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ValleVex.Wpf.Controls
{
    public class DoubleTextBlock : TextBlock
    {
        /// <summary>
        /// The default string never becomes a path, since the changed callback runs only when a
        /// value is set.
        /// </summary>
        public static readonly DependencyProperty DoublePathProperty =
            DependencyProperty.Register(
                "DoublePath",
                typeof(string),
                typeof(DoubleTextBlock),
                new FrameworkPropertyMetadata("Path to bind", OnDoublePathPropertyChanged));

        private static void OnDoublePathPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var doubleTextBlock = (DoubleTextBlock)source;

            var binding = new Binding
            {
                Path = new PropertyPath((string)e.NewValue),
                Mode = BindingMode.OneWay,
                Converter = doubleTextBlock._converter
            };

            // Replaces any existing Text binding each time the path changes.
            doubleTextBlock.SetBinding(TextProperty, binding);
        }

        public static readonly DependencyProperty NrOfDecimalsProperty =
            DependencyProperty.Register(
                "NrOfDecimals",
                typeof(int),
                typeof(DoubleTextBlock),
                new FrameworkPropertyMetadata(3, OnNrOfDecimalsPropertyChanged));

        public string DoublePath
        {
            get { return (string)GetValue(DoublePathProperty); }
            set { SetValue(DoublePathProperty, value); }
        }

        private static void OnNrOfDecimalsPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            var doubleTextBlock = (DoubleTextBlock)source;
            // Mutates the converter object already held by the current binding.
            doubleTextBlock._converter.NrOfDecimals = (int)e.NewValue;
        }

        public int NrOfDecimals
        {
            get { return (int)GetValue(NrOfDecimalsProperty); }
            set { SetValue(NrOfDecimalsProperty, value); }
        }

        /// <summary>
        /// Created in the constructor, before any property callback can run, so the callbacks can
        /// use it.
        /// </summary>
        private readonly DoubleToStringConverter _converter;

        public DoubleTextBlock()
        {
            _converter = new DoubleToStringConverter();
            // Set to match the NrOfDecimals default of 3, for which no change callback fires.
            _converter.NrOfDecimals = 3;
            _converter.ReturnHyphenIfNull = true;
        }
    }
}
