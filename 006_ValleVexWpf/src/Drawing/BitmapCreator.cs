/*
 * Renders a drawing callback into a System.Drawing Bitmap. It draws into a DrawingVisual, encodes
 * that visual as a PNG stream and decodes the stream into a Bitmap.
 */
using System;
using System.Drawing;
using System.Windows.Media;
using ValleVex.Wpf.Extensions;

namespace ValleVex.Wpf.Drawing
{
    public static class BitmapCreator
    {
        public static Bitmap CreateFromDrawAction(
                  int pixelWidth,
                  int pixelHeight,
                  Action<DrawingContext> drawAction,
                  double dpi = 96.0)
        {
            var visual = new DrawingVisual();

            using (var context = visual.RenderOpen())
            {
                // The callback must finish drawing before the context closes, because the content
                // is committed to the visual on Close.
                drawAction(context);
                context.Close();
            }

            var stream = visual.ToPngMemoryStream(pixelWidth, pixelHeight, dpi);

            // The stream is not disposed here. A GDI+ Bitmap needs its source stream open for as
            // long as the Bitmap lives.
            var bitmap = new Bitmap(stream);

            return bitmap;
        }
    }
}
