using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace ValleVex.Wpf.Converters
{
    /// <summary>
    /// Shows a double with at most NrOfDecimals decimals (exactly that many with
    /// ShowFixedNumberOfDecimals) and reads typed text back, with a comma or a point as separator.
    /// </summary>
    [ValueConversion(typeof(double), typeof(string))]
    public class DoubleToStringConverter : IValueConverter
    {
        public int NrOfDecimals { get; set; }

        public bool ShowFixedNumberOfDecimals { get; set; }

        public bool ReturnHyphenIfNull { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return ReturnHyphenIfNull ? "-" : string.Empty;
            }

            // With NrOfDecimals 2, 3.1 shows as "3.10" under "F2" and as "3.1" under "0.##".
            var format = ShowFixedNumberOfDecimals
                ? "F" + NrOfDecimals
                : "0." + new string('#', NrOfDecimals);
            return System.Convert.ToDouble(value, culture).ToString(format, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = value as string;
            // Blank text gives null, so the bound source has to accept null.
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            var decimalSeparator = culture.NumberFormat.NumberDecimalSeparator;
            // Both characters become the culture's separator, so "3.5" and "3,5" both read as 3.5.
            // A number with a thousands separator, such as "1,234.5", no longer parses.
            text = text.Replace(",", decimalSeparator).Replace(".", decimalSeparator);
            // UnsetValue tells the binding that the conversion failed, so the source keeps its
            // value.
            return double.TryParse(text, NumberStyles.Float, culture, out var parsed) ? parsed : DependencyProperty.UnsetValue;
        }
    }
}
