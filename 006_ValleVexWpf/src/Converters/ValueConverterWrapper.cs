/*
 * Forwards both conversion directions to a converter that can be replaced at any time through a
 * write-only property. While no converter is set, values pass through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ValleVex.Wpf.Converters
{
    /// <summary>
    ///     An internal value converter that passes values through an optional wrapped converter.
    /// </summary>
    internal class ValueConverterWrapper : IValueConverter
    {
        private IValueConverter _valueConverter;

        public IValueConverter ValueConverter
        {
            set { _valueConverter = value; }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning the input lets the wrapper sit in a binding before a real converter is
            // assigned.
            if (_valueConverter == null) { return value; }
            return _valueConverter.Convert(value, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (_valueConverter == null) { return value; }
            return _valueConverter.ConvertBack(value, targetType, parameter, culture);
        }
    }
}
