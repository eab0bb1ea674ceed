/*
 * Wraps a BitmapImage in a new Image control that is centred and fixed to the bitmap's pixel size.
 * Any other input gives an empty Image, and ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace ValleVex.Wpf.Converters
{
    [ValueConversion(typeof(BitmapImage), typeof(Image))]
    public class BitmapImageToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Image image = new Image();
            BitmapImage source = value as BitmapImage;
            if (source != null)
            {
                image.Source = source;

                image.VerticalAlignment = VerticalAlignment.Center;
                image.HorizontalAlignment = HorizontalAlignment.Center;

                // Equal min and max values pin the control at the bitmap's pixel count in layout
                // units, so a container cannot stretch or shrink it. For example, a 64x32 bitmap
                // always gets a 64x32 control.
                image.MaxWidth = source.PixelWidth;
                image.MaxHeight = source.PixelHeight;
                image.MinWidth = source.PixelWidth;
                image.MinHeight = source.PixelHeight;
            }

            return image;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
