/*
 * Tells a single click from a double click on a WPF element by holding back single clicks. A
 * mouse-up starts a timer whose interval is the system double-click time. If a left-button down
 * with ClickCount 2 arrives first, the timer stops and DoubleClick fires instead; otherwise
 * SingleClick fires when the timer elapses. A right-button down cancels a pending single click.
 * The two factories differ only in whether the service hooks the element's preview mouse events
 * itself or the owner forwards them.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace ValleVex.ManagerShell.Views.ExplorerView
{
    public class ClickService
    {
        /// <summary>
        /// Created in Initialize; every handler assumes one of the factory methods ran first.
        /// </summary>
        private DispatcherTimer _singleClickDispatcherTimer;
        /// <summary>
        /// Holds the arguments of the latest mouse-up or double-click down; SingleClick is raised
        /// later with these stored arguments, not with a fresh event.
        /// </summary>
        private MouseButtonEventArgs _mouseButtonEventArgs;
        /// <summary>
        /// Set by the double-click down so the mouse-up that follows does not start the timer;
        /// cleared on every mouse-up.
        /// </summary>
        private bool _justDoubleClicked;

        [DllImport("User32", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern int GetDoubleClickTime();

        private ClickService()
        {
        }

        private void Initialize(UIElement uiElement)
        {
            // GetDoubleClickTime returns milliseconds, so 500 gives a 500 ms wait between mouse-up
            // and SingleClick. This constructor starts the timer, hence the disable right after.
            _singleClickDispatcherTimer = new DispatcherTimer(
                new TimeSpan(0, 0, 0, 0, GetDoubleClickTime()), 
                DispatcherPriority.Input, 
                (e, i) => SingleClickTimerElapsed(),
                uiElement.Dispatcher);
            _singleClickDispatcherTimer.IsEnabled = false;
        }

        private void RegisterClickEvents(UIElement uiElement)
        {
            uiElement.PreviewMouseLeftButtonDown += OnUiElementMouseLeftButtonDown;
            uiElement.PreviewMouseLeftButtonUp += OnUiElementMouseUp;
            uiElement.PreviewMouseRightButtonDown += OnUiElementMouseRightButtonDown;
        }

        public static ClickService CreateWithEventRegistration(UIElement element)
        {
            var clickService = new ClickService();
            clickService.Initialize(element);
            clickService.RegisterClickEvents(element);
            return clickService;
        }
        /// <summary>
        /// The caller must forward left-button down and up itself by calling
        /// OnUiElementMouseLeftButtonDown and OnUiElementMouseUp.
        /// </summary>
        public static ClickService CreateWithoutEventRegistration(UIElement element)
        {
            var clickService = new ClickService();
            clickService.Initialize(element);
            return clickService;
        }
        public void OnUiElementMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!_justDoubleClicked)
            {
                _mouseButtonEventArgs = e;
                _singleClickDispatcherTimer.Start();
            }
            _justDoubleClicked = false;
        }

        public void OnUiElementMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Trace: a down with ClickCount 1 does nothing and its up starts the timer. A down
            // with ClickCount 2 stops the timer and fires DoubleClick. The next up sees
            // _justDoubleClicked and starts nothing.
            if (e.ClickCount == 2)
            {
                _mouseButtonEventArgs = e;
                _singleClickDispatcherTimer.Stop();
                FireDoubleClick();
                _justDoubleClicked = true;
            }
        }

        private void OnUiElementMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            _singleClickDispatcherTimer.Stop();
        }

        public event MouseButtonEventHandler SingleClick;
        public event MouseButtonEventHandler DoubleClick;

        private void SingleClickTimerElapsed()
        {
            // Stopped first so the timer fires once per mouse-up instead of repeating.
            _singleClickDispatcherTimer.Stop();
            FireSingleClick();
        }

        private void FireSingleClick()
        {
            SingleClick?.Invoke(this, _mouseButtonEventArgs);
        }

        private void FireDoubleClick()
        {
            DoubleClick?.Invoke(this, _mouseButtonEventArgs);
        }
    }
}
