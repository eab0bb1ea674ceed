using System.Windows.Input;
using ValleVex.Wpf.Properties;

namespace ValleVex.Wpf.Cursors
{
    /// <summary>
    /// Exposes five custom cursors built from embedded resource bytes. Every getter first calls
    /// InitializeCursors. Its first successful run builds all five at once and sets a flag, so
    /// later calls return the same Cursor objects.
    /// </summary>
    public class AcCursors
    {
        private static Cursor _default;
        private static Cursor _zoom;
        private static Cursor _rectangleZoom;
        private static Cursor _pan;
        private static Cursor _rotate;
        /// <summary>
        /// Set only after all five loads finish. If any load throws, the flag stays false and the
        /// next getter tries all five again.
        /// </summary>
        private static bool _areCursorsInitialized;

        public static Cursor Default
        {
            get
            {
                InitializeCursors();
                return _default;
            }
        }

        public static Cursor Zoom
        {
            get
            {
                InitializeCursors();
                return _zoom;
            }
        }

        public static Cursor RectangleZoom
        {
            get
            {
                InitializeCursors();
                return _rectangleZoom;
            }
        }

        public static Cursor Pan
        {
            get
            {
                InitializeCursors();
                return _pan;
            }
        }

        public static Cursor Rotate
        {
            get
            {
                InitializeCursors();
                return _rotate;
            }
        }

        /// <summary>
        /// Loading waits until a cursor is first requested rather than happening when the type is
        /// first used.
        /// </summary>
        private static void InitializeCursors()
        {
            if (_areCursorsInitialized) { return; }
            _default = CursorLoader.FromResource(Resources.Default);
            _zoom = CursorLoader.FromResource(Resources.ZoomCursor);
            _rectangleZoom = CursorLoader.FromResource(Resources.RectangleZoom);
            _pan = CursorLoader.FromResource(Resources.PanCursor);
            _rotate = CursorLoader.FromResource(Resources.RotateCursor);

            _areCursorsInitialized = true;
        }
    }
}
