/*
 * Wraps either a GDI+ Bitmap or an Icon, chosen by which implicit conversion created it, and gives
 * out either form on request. Only one of the two fields is set, and the other form is converted
 * from it at each read.
 */
using System.Drawing;
using System.Windows.Media.Imaging;
using ValleVex.ManagerShell.Utils;

namespace ValleVex.ManagerShell.Interfaces
{
    public class ResourceImage
    {
        private readonly Icon _icon;
        private readonly Bitmap _bitmap;

        private ResourceImage(Bitmap bitmap)
        {
            _bitmap = bitmap;

        }

        private ResourceImage(Icon icon)
        {
            _icon = icon;
        }

        // Keep this as backward compatibility for plugins.
        public Icon Icon
        {
            // When the source was a bitmap, each read builds a new Icon from a fresh icon handle.
            get { return _icon ?? Icon.FromHandle(_bitmap.GetHicon()); }
        }

        public Bitmap Bitmap
        {
            // When the source was an icon, each read creates a new Bitmap.
            get { return _bitmap ?? _icon.ToBitmap(); }
        }

        public static implicit operator ResourceImage(BitmapImage bitmapimage)
        {
            // A WPF BitmapImage is stored as a GDI+ bitmap through the ToBitmap extension from
            // ValleVex.ManagerShell.Utils.
            return new ResourceImage(bitmapimage.ToBitmap());
        } 

        public static implicit operator ResourceImage(Bitmap bitmap)
        {
            return new ResourceImage(bitmap);
        }

        public static implicit operator ResourceImage(Icon icon)
        {
            return new ResourceImage(icon);
        }
    }
}
