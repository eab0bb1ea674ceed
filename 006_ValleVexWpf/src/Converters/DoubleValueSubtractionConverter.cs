/*
 * Subtracts the second bound double from the first and clamps the difference to the range from
 * LowerLimit to UpperLimit. ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using ValleVex.Extensions;

namespace ValleVex.Wpf.Converters
{
    /// <summary>
    ///     Implements general subtraction of two double values.
    /// </summary>
    public class DoubleValueSubtractionConverter : IMultiValueConverter
    {
        /// <summary>
        /// By default the limits span every finite double, so nothing is clamped until a limit is
        /// set.
        /// </summary>
        public DoubleValueSubtractionConverter()
        {
            LowerLimit = double.MinValue;
            UpperLimit = double.MaxValue;
        }

        public double LowerLimit { get; set; }
        public double UpperLimit { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var value1 = (double)values.First();
            var value2 = (double)values.Second();

            var result = value1 - value2;

            // With LowerLimit 0, 10 - 25 = -15 returns 0. Because the upper check runs last,
            // UpperLimit wins when LowerLimit > UpperLimit.
            if (result < LowerLimit) { result = LowerLimit; }
            if (result > UpperLimit) { result = UpperLimit; }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
