using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;

namespace ValleVex.Wpf.Converters
{
    /// <summary>
    /// True gives the wait cursor; false gives null, so the element's own cursor applies.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Cursor))]
    public class BooleanToCursorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is true ? System.Windows.Input.Cursors.Wait : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
