/*
 * Keeps the text last typed into a bound field so that showing the value again does not reformat
 * it. ConvertBack turns both ',' and '.' into the culture's decimal separator, stores that text in
 * _cached and parses it. Convert returns that text while it still parses to within 1e-6 of the
 * bound double. For example, typing "1.50" gives 1.5, and the field then shows "1.50" rather than
 * "1.5". The cache belongs to the instance, so bindings that share one instance also share it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ValleVex.Wpf.Converters
{
    public class DoubleToCachedStringConverter : IValueConverter
    {
        private const NumberStyles NumberStyles =
            System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint;

        private string _cached;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) { return DependencyProperty.UnsetValue; }

            var doubleValue = (double)value;
            if (_cached == null) { return doubleValue.ToString(culture); }

            // If the cached text no longer parses, the fallback is doubleValue itself, so the
            // difference is zero and the cached text is returned.
            var cachedValue = double.TryParse(_cached, NumberStyles, culture, out var parsed) ? parsed : doubleValue;

            return Math.Abs(cachedValue - doubleValue) < 0.000001 ? _cached : doubleValue.ToString(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) { return DependencyProperty.UnsetValue; }

            var stringValue = GetStringValue(value, culture);
            _cached = stringValue;

            return double.TryParse(stringValue, NumberStyles, culture, out var parsed) ? parsed : DependencyProperty.UnsetValue;
        }

        private static string GetStringValue(object value, IFormatProvider culture)
        {
            var decimalSeparator = (culture as CultureInfo)?.NumberFormat.NumberDecimalSeparator ??
                                   CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // In a culture that uses ',' as the separator, "3.5" becomes "3,5". Thousands
            // separators are not allowed by NumberStyles.
            return ((string)value).Replace(",", decimalSeparator).Replace(".", decimalSeparator);
        }
    }
}
