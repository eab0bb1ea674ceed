using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ValleVex.Wpf.Extensions
{
    public static class VisualExtensions
    {
        /// <summary>
        /// Renders the visual at the given pixel size and dpi into a PNG; the stream is positioned
        /// at its start.
        /// </summary>
        public static MemoryStream ToPngMemoryStream(this Visual visual, int pixelWidth, int pixelHeight, double dpi)
        {
            var renderTarget = new RenderTargetBitmap(pixelWidth, pixelHeight, dpi, dpi, PixelFormats.Pbgra32);
            renderTarget.Render(visual);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(renderTarget));

            var stream = new MemoryStream();
            encoder.Save(stream);
            stream.Position = 0;
            return stream;
        }
    }
}
