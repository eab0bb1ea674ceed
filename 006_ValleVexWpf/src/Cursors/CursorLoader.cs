/*
 * Builds a WPF Cursor from cursor file bytes held in memory, such as an embedded resource.
 */
using System.IO;
using System.Windows.Input;

namespace ValleVex.Wpf.Cursors
{
    public static class CursorLoader
    {
        public static Cursor FromResource(byte[] cursorResource)
        {
            var memoryStream = new MemoryStream(cursorResource);
            var cursor = new Cursor(memoryStream);
            memoryStream.Close();
            return cursor;
        }
    }
}
