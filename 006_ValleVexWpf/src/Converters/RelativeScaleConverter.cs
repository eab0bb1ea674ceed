using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace ValleVex.Wpf.Converters
{
    /// <summary>
    ///     Converter which scales an image to fit a panel, whilst keeping the same proportions
    /// </summary>
    /// <remarks>
    ///     Expects five values: the image width and height, the background width and height,
    ///     and as the last value a bool that turns the scaling on. When it is off, the scale is 1.
    /// </remarks>
    public class RelativeScaleConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Exactly five values are required, whatever the message says.
            if (values.Length != 5)
            {
                throw new ArgumentException("Wrong number of parameters. 3 is required", nameof(values));
            }

            // With scaling off the scale is 1 and the sizes are never read.
            if (ConverterIsNotInUse(values))
            {
                return 1;
            }

            var imageSize = new Size((double)values[0], (double)values[1]);
            var backgroundSize = new Size((double)values[2], (double)values[3]);

            // A zero image size gives an infinite scale.
            var scaleX = backgroundSize.Width / imageSize.Width;
            var scaleY = backgroundSize.Height / imageSize.Height;

            // The smaller ratio keeps proportions, e.g. image 200x100 on background 400x400 gives
            // 2.
            return Math.Min(scaleX, scaleY);
        }

        private static bool ConverterIsNotInUse(object[] values)
        {
            return !(bool)values.Last();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
