using System.IO;

namespace ValleVex.Wpf.Properties
{
    /// <summary>
    /// The cursor files embedded from src/Resources; they are blank 32x32 placeholders.
    /// </summary>
    internal static class Resources
    {
        internal static byte[] Default => Read("Default.cur");

        internal static byte[] ZoomCursor => Read("ZoomCursor.cur");

        internal static byte[] RectangleZoom => Read("RectangleZoom.cur");

        internal static byte[] PanCursor => Read("PanCursor.cur");

        internal static byte[] RotateCursor => Read("RotateCursor.cur");

        /// <summary>
        /// The manifest name is the namespace followed by the file name, so renaming a file or
        /// moving it changes the name to look up. Every property read builds a new array.
        /// </summary>
        private static byte[] Read(string fileName)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("ValleVex.Wpf.Resources." + fileName))
            using (var memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }
    }
}
