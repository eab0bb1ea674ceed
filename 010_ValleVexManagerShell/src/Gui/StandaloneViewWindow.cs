using System.ComponentModel;
using System.Windows;
using ValleVex.ManagerShell.Interfaces;

namespace ValleVex.ManagerShell.Gui
{
    /// <summary>
    /// Hosts one view opened in window mode. A close from the window itself is passed to the shell
    /// as the view's close request; the shell then calls CloseForReal.
    /// </summary>
    public class StandaloneViewWindow : Window
    {
        private IView _view;
        private bool _isClosingForReal;

        /// <summary>
        /// Set by the shell while it closes the view.
        /// </summary>
        public bool IsClosing { get; set; }

        public void SetView(IView view)
        {
            _view = view;
            Content = view;
            view.GetPrefSize(out var width, out var height);
            Width = width;
            Height = height;
            view.GetMinSize(out var minWidth, out var minHeight);
            MinWidth = minWidth;
            MinHeight = minHeight;
            ResizeMode = view.AllowViewToMaximizeAndResize ? ResizeMode.CanResize : ResizeMode.NoResize;
            RefreshView(view);
            view.Init();
            Show();
        }

        public void RefreshView(IView view)
        {
            Title = view.Title;
            Icon = view.BitmapImage;
        }

        public void CloseForReal()
        {
            _isClosingForReal = true;
            Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (!_isClosingForReal)
            {
                e.Cancel = true;
                // A window cannot be closed from its own Closing, so the request runs afterwards.
                Dispatcher.InvokeAsync(() => _view.FireCloseRequested());
            }
            base.OnClosing(e);
        }
    }
}
