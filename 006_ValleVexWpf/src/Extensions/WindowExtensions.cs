using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ValleVex.Wpf.Extensions
{
    /// <summary>
    /// Window helpers; the button changes edit the native window style, so they need a created
    /// window handle.
    /// </summary>
    public static class WindowExtensions
    {
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, int value);

        private const int GWL_STYLE = -16;
        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_MINIMIZEBOX = 0x20000;

        /// <summary>
        ///     Shows the dialog.
        /// </summary>
        /// <param name="window">The WPF window</param>
        /// <param name="owner">The WPF window's parent or owner</param>
        public static bool? ShowDialog(this Window window, Window owner)
        {
            window.Owner = owner;
            return window.ShowDialog();
        }

        /// <summary>
        ///     Disables the Minimize button in the top right corner for this window
        /// </summary>
        /// <param name="window">The WPF window</param>
        public static void DisableMinimizeButton(this Window window)
        {
            // Before the window's native window exists this handle is zero, so call these after
            // SourceInitialized or Show.
            var hwnd = new WindowInteropHelper(window).Handle;
            // Reads the current style bits so only the one flag is cleared and every other style
            // stays as it was.
            var value = GetWindowLong(hwnd, GWL_STYLE);

            SetWindowLong(hwnd, GWL_STYLE, (value & ~WS_MINIMIZEBOX));
        }

        /// <summary>
        ///     Disables the Maximize button in the top right corner for this window
        /// </summary>
        /// <param name="window">The WPF window</param>
        public static void DisableMaximizeButton(this Window window)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            var value = GetWindowLong(hwnd, GWL_STYLE);

            SetWindowLong(hwnd, GWL_STYLE, (value & ~WS_MAXIMIZEBOX));
        }

        /// <summary>
        ///     Disables the Minimize and Maximize buttons in the top right corner for this window
        /// </summary>
        /// <param name="window">The WPF window</param>
        public static void DisableMinimizeAndMaximizeButtons(this Window window)
        {
            var hwnd = new WindowInteropHelper(window).Handle;
            var value = GetWindowLong(hwnd, GWL_STYLE);

            // Clears both box bits in one write, e.g. 0x30000 masked out of the style.
            SetWindowLong(hwnd, GWL_STYLE, (value & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX));
        }
    }
}
