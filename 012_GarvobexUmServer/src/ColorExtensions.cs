/*
 * Converts an AcColor to Color by copying its red, green and blue channels.
 */
using ValleVex.ManagerUtils;

namespace Garvobex.Um.Server
{
    public static class ColorExtensions
    {
        public static Color ToColor(this AcColor color)
        {
            return new Color(color.Red, color.Green, color.Blue);
        }
    }
}
