using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;

namespace ValleVex.ManagerShell.Utils
{
    public static class BitmapImageExtensions
    {
        /// <summary>
        /// Copies the image into a GDI+ bitmap through PNG, so transparency is kept.
        /// </summary>
        public static Bitmap ToBitmap(this BitmapImage bitmapImage)
        {
            using var stream = new MemoryStream();
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmapImage));
            encoder.Save(stream);
            stream.Position = 0;
            // GDI+ keeps reading the stream a bitmap was made from, so a copy is returned.
            using var bitmap = new Bitmap(stream);
            return new Bitmap(bitmap);
        }
    }
}
