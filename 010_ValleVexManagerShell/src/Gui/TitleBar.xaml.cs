/*
 * Lets a custom WPF title bar move, maximize, minimize and close the window passed to
 * SetMainWindow, which has to be called before any handler fires. One press starts a native
 * caption drag, while a double press or the maximize button toggles maximized.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace ValleVex.ManagerShell.Gui;

public partial class TitleBar : UserControl
{
    /// <summary>
    /// Stays null until SetMainWindow runs, so every handler depends on that call.
    /// </summary>
    private MainWindow _mainWindow;

    public TitleBar()
    {
        InitializeComponent();
    }

    public void SetMainWindow(MainWindow mainWindow)
    {
        _mainWindow = mainWindow;
    }


    public const int WM_NCLBUTTONDOWN = 0xA1;
    public const int HT_CAPTION = 0x2;

    [DllImport("user32.dll")]
    public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
    [DllImport("user32.dll")]
    public static extern bool ReleaseCapture();


    public void OnTitleBarMouseDown(object sender, MouseButtonEventArgs e)
    {
        // problem with this is that the drag action will put the mouse in "drag mode", and this prevents a doubleclick
        if (e.ClickCount == 1)
        {
            ReleaseCapture();
            // Releasing capture and then sending a non-client press on the caption makes Windows
            // run its own window-move loop.
            SendMessage(new WindowInteropHelper(_mainWindow).Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
        }
        if (e.ClickCount == 2)
        {
            ToggleMaximized();
        }
    }

    private void ToggleMaximized()
    {
        // A minimized window stays minimized, since only Maximized and Normal are switched.
        if (_mainWindow.WindowState is WindowState.Maximized)
            _mainWindow.WindowState = WindowState.Normal;
        else if (_mainWindow.WindowState is WindowState.Normal)
            _mainWindow.WindowState = WindowState.Maximized;
    }

    private void OnCloseButtonClick(object sender, RoutedEventArgs e)
    {
        _mainWindow.Close();
    }

    private void OnMaximizeButtonClick(object sender, RoutedEventArgs e)
    {
        ToggleMaximized();
    }

    private void OnMinimizeButtonClick(object sender, RoutedEventArgs e)
    {
        _mainWindow.WindowState = WindowState.Minimized;
    }
}
