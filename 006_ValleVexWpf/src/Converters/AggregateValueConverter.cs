using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace ValleVex.Wpf.Converters
{
    /// <summary>
    ///     Allows linking value converters with additional optional value converters that are executed sequentially.
    /// </summary>
    /// <remarks>
    ///     Allows for reuse of value converters without having to create a dedicated wrapper converter class that aggregates
    ///     the functionality.
    /// </remarks>
    public class AggregateValueConverter : List<IValueConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Runs the converters in list order, each taking the previous result; an empty list
            // returns the value unchanged.
            return this.Aggregate(value,
                (current, converter) => converter.Convert(current, targetType, parameter, culture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Runs in reverse order so ConvertBack undoes Convert step by step, e.g. A then B
            // forward becomes B then A back.
            return this.AsEnumerable().Reverse()
                .Aggregate(value, (current, converter) => converter.ConvertBack(current, targetType, parameter,
                    culture));
        }
    }
}
