/*
 * Defines a view hosted as either a tab or a window, as chosen by ViewMode. Most events have a
 * matching Fire method, so other code raises Closing, ActivateRequested, CloseRequested and
 * CloseRequestedIgnoreCanClose through the view itself. The file also declares the ViewMode and
 * WindowStyle enums.
 */
using System;
using System.Drawing;
using System.Windows.Media.Imaging;
using ValleVex.ManagerShell.Gui;

namespace ValleVex.ManagerShell.Interfaces
{
    public interface IView
    {
        string Title { get; }
        event Action<IView> PropertiesChanged;
        event Action<IView> Closing;
        event Action LoadedOnce;
        event Action<IView> ActivateRequested;
        /// <summary>
        /// Handlers return a CloseResult, and FireCloseRequested also returns one.
        /// </summary>
        event Func<IView, CloseResult> CloseRequested;
        event Action<IView> CloseRequestedIgnoreCanClose;
        ViewMode ViewMode { get; }
        bool IsCopyPossible { get; }
        bool IsPastePossible { get; }
        bool IsCutPossible { get; }
        bool IsDeletePossible { get; }
        void OnPaste();
        void OnCopy();
        void OnDelete();
        void OnCut();
        bool IsPermanentlyOpen { get; }
        Icon WindowIcon { get; }
        BitmapImage BitmapImage { get; }
        void Init();
        /// <summary>
        /// Reports the preferred size through out parameters rather than a return value; GetMinSize
        /// does the same for the minimum.
        /// </summary>
        void GetPrefSize(out int width, out int height);
        void GetMinSize(out int width, out int height);
        bool CanClose();
        void OnClosing();
        void FireClosing();
        void FireActivateRequested();
        CloseResult FireCloseRequested();
        /// <summary>
        /// Counterpart of the CloseRequestedIgnoreCanClose event, just as FireCloseRequested is of
        /// CloseRequested.
        /// </summary>
        void FireCloseRequestedIgnoringCanClose();
        bool AllowViewToMaximizeAndResize { get; }
    }

    public enum ViewMode
    {
        Tab,
        Window
    }

    /// <summary>
    /// Four window style options; IView itself does not refer to them.
    /// </summary>
    public enum WindowStyle
    {
        Default,
        Resizeable,
        None, 
        NoTitleBar
    }
}
