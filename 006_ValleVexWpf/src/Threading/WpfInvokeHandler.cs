using System;
using System.Windows;
using ValleVex.ManagerUtils;

namespace ValleVex.Wpf.Threading
{
    /// <summary>
    /// Runs delegates on the UI thread of the given window.
    /// </summary>
    public class WpfInvokeHandler : IInvokeHandler
    {
        private readonly Window _window;

        public WpfInvokeHandler(Window window)
        {
            _window = window;
        }

        public void Invoke(Action methodDelegate)
        {
            _window.Dispatcher.Invoke(methodDelegate);
        }

        public void BeginInvoke(Action methodDelegate)
        {
            _window.Dispatcher.BeginInvoke(methodDelegate);
        }
    }
}
