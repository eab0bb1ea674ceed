using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace ValleVex.Wpf.Extensions
{
    public static class UIElementExtensions
    {
        /// <summary>
        /// Gives the element logical and keyboard focus now, and again once the dispatcher has
        /// handled pending input, for elements that are not yet focusable when this is called.
        /// </summary>
        public static void FocusLikeChuckNorris(this UIElement element)
        {
            Action focus = () =>
            {
                element.Focus();
                Keyboard.Focus(element);
            };

            focus();
            element.Dispatcher.BeginInvoke(DispatcherPriority.Input, focus);
        }
    }
}
