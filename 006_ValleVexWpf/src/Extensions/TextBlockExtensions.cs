using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ValleVex.Wpf.Extensions
{
    public static class TextBlockExtensions
    {
        /// <summary>
        /// The size the block's text takes in its font, without padding or margins.
        /// </summary>
        public static Size GetTextContentSize(this TextBlock textBlock)
        {
            // Measured in the current UI culture and at the block's DPI, so the size matches on
            // scaled displays. A null Text is measured as empty.
            var formattedText = new FormattedText(
                textBlock.Text ?? string.Empty,
                CultureInfo.CurrentUICulture,
                textBlock.FlowDirection,
                new Typeface(textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch),
                textBlock.FontSize,
                textBlock.Foreground,
                VisualTreeHelper.GetDpi(textBlock).PixelsPerDip);

            return new Size(formattedText.Width, formattedText.Height);
        }
    }
}
