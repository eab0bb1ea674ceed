/*
 * Negates a bool in both directions, so a binding can show the opposite of a flag and write the
 * opposite back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ValleVex.Wpf.Converters
{
    /// <summary>
    ///     Inverts the inputted bool value.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InvertBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Invert(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Invert(value);
        }

        private bool Invert(object value)
        {
            // The unboxing cast throws for null or for any value that is not a bool.
            return !(bool)value;
        }
    }
}
