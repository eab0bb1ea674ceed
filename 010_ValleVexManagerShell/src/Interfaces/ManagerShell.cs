/*
 * Manages the views, dialogs and drag state of the main window. Tab views are placed inside
 * MainWindow; every other view gets its own StandaloneViewWindow, kept in a dictionary keyed by
 * view. AddView subscribes to each view's events, so activation, refresh and close requests come
 * back here, and CloseView undoes the registration. Closing the main window runs CloseAllViews
 * with can-close checks and cancels the close if a view refuses. Window activations are tracked so
 * that, while a modal loop runs, activating another shell window gives focus back to the window
 * that was active when the loop began.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using ValleVex.ManagerShell.Gui;
using System.ComponentModel;
using ValleVex.ManagerShell.Interfaces.DialogImplementations;

namespace ValleVex.ManagerShell.Interfaces
{
    public class ManagerShell : IManagerShell
    {
        /// <summary>
        /// Kept in registration order; CloseAllViews closes views in this order.
        /// </summary>
        private readonly List<IView> _views = new List<IView>();
        /// <summary>
        /// Filled only for the duration of DragTreeObjects and cleared when the drag ends.
        /// </summary>
        private IList<ITreeObject> _draggedTreeObjects;
        /// <summary>
        /// Holds dialogs shown through the IDialogControl overloads, only while their modal loop
        /// runs.
        /// </summary>
        private readonly IList<IDialogControl> _openDialogs = new List<IDialogControl>();
        /// <summary>
        /// Holds views that are not in Tab mode, each mapped to the window that hosts it.
        /// </summary>
        private readonly Dictionary<IView, StandaloneViewWindow> _standAloneViewWindows = new Dictionary<IView, StandaloneViewWindow>();
        private Window _lastActivatedWindow;
        /// <summary>
        /// Snapshot of _lastActivatedWindow taken when a modal loop starts on this thread.
        /// </summary>
        private Window _activatedWindowWhenEnterThreadModal;

        public ManagerShell(MainWindow mainWindow)
        {
            MainWindow = mainWindow;
            MainWindow.Activated += OnWindowActivated;
            MainWindow.Closing += OnMainWindowClosing;
            // ComponentDispatcher raises EnterThreadModal when a modal loop such as
            // Window.ShowDialog begins on this thread.
            ComponentDispatcher.EnterThreadModal += OnEnterThreadModal;
        }

        private void OnMainWindowClosing(object sender, CancelEventArgs e)
        {
            // If any view refuses, the main window stays open; views already closed before the
            // refusal stay closed.
            if (CloseAllViews(CloseViewsMode.CheckCanClose) == CloseResult.Cancelled)
            {
                e.Cancel = true;
            }
        }

        public IEnumerable<IView> GetViews()
        {
            // Returns a copy, so callers such as CloseAllViews can close views while they iterate
            // without changing the list being enumerated.
            return _views.ToList();
        }

        public void AddView(IView view)
        {
            _views.Add(view);
            // The casts below require every view to derive from WpfViewBase; any other IView
            // throws InvalidCastException here.
            if (view.ViewMode == ViewMode.Tab)
            {
                MainWindow.AddView(view);
                ((WpfViewBase)view).Window = MainWindow;
            }
            else
            {
                var standaloneViewWindow = new StandaloneViewWindow();
                // Standalone windows report activation too, so the modal focus rule below covers
                // them.
                standaloneViewWindow.Activated += OnWindowActivated;
                standaloneViewWindow.ShowInTaskbar = true;
                ((WpfViewBase)view).Window = standaloneViewWindow;
                standaloneViewWindow.SetView(view);
                // Adding the same non-tab view twice throws here, because the dictionary rejects
                // duplicate keys.
                _standAloneViewWindows.Add(view, standaloneViewWindow);
            }
            view.ActivateRequested += OnViewActivateRequested;
            view.CloseRequested += OnViewCloseRequested;
            view.CloseRequestedIgnoreCanClose += OnViewCloseRequestedIgnoreCanClose;
            view.PropertiesChanged += OnViewPropertiesChanged;
        }

        private void OnEnterThreadModal(object sender, EventArgs e)
        {
            _activatedWindowWhenEnterThreadModal = _lastActivatedWindow;
        }

        private void OnWindowActivated(object sender, EventArgs e)
        {
            // For example, a dialog opened from MainWindow stores MainWindow as the snapshot; if
            // the user then clicks a standalone view window, that window differs from the
            // snapshot, so MainWindow is activated again.
            _lastActivatedWindow = (Window) sender;

            if (ComponentDispatcher.IsThreadModal && _lastActivatedWindow != _activatedWindowWhenEnterThreadModal)
            {
                _activatedWindowWhenEnterThreadModal?.Activate();
            }
        }

        public void OnViewPropertiesChanged(IView view)
        {
            if (view.ViewMode == ViewMode.Tab)
            {
                MainWindow.RefreshView(view);
            }
            else
            {
                // A non-tab view must still be registered; after CloseView removes it, this lookup
                // throws KeyNotFoundException.
                _standAloneViewWindows[view].RefreshView(view);
            }
        }

        private void OnViewActivateRequested(IView view)
        {
            if (view.ViewMode == ViewMode.Tab)
            {
                MainWindow.ActivateView(view);
            }
            else
            {
                StandaloneViewWindow standaloneViewWindow = _standAloneViewWindows[view];
                // A minimized window is restored first, because activating it alone would leave it
                // minimized.
                if (standaloneViewWindow.WindowState == WindowState.Minimized)
                {
                    standaloneViewWindow.WindowState = WindowState.Normal;
                }
                standaloneViewWindow.Activate();
            }
        }

        private void OnViewCloseRequestedIgnoreCanClose(IView view)
        {
            CloseView(view, CloseViewsMode.IgnoreCanClose);
        }

        private CloseResult OnViewCloseRequested(IView view)
        {
            return CloseView(view, CloseViewsMode.CheckCanClose);
        }

        public CloseResult CloseView(IView view, CloseViewsMode closeViewsMode)
        {
            if (view.ViewMode == ViewMode.Window)
            {
                // An unregistered window view, or one whose close is already under way, is
                // reported Closed without further work, so a nested call does not close it twice.
                if (! _standAloneViewWindows.ContainsKey(view) || _standAloneViewWindows[view].IsClosing)
                {
                    return CloseResult.Closed;
                }
                _standAloneViewWindows[view].IsClosing = true;
            }
            
            if (closeViewsMode == CloseViewsMode.CheckCanClose && !view.CanClose())
            {
                if (view.ViewMode == ViewMode.Window)
                {
                    // The flag is cleared so that a later close attempt runs the checks again.
                    _standAloneViewWindows[view].IsClosing = false;
                }
                return CloseResult.Cancelled;
            }

            // A permanently open view reports Closed but stays registered and on screen.
            if (view.IsPermanentlyOpen)
            {
                return CloseResult.Closed;
            }
            
            // The handler is removed first, so a PropertiesChanged raised later no longer reaches
            // OnViewPropertiesChanged, whose dictionary lookup would fail once a window view is
            // removed.
            view.PropertiesChanged -= OnViewPropertiesChanged;
            // Closing event subscribers are notified before the view's own OnClosing override
            // runs, and both run before the view is removed from the window.
            view.FireClosing();
            view.OnClosing();
            _views.Remove(view);
            if (view.ViewMode == ViewMode.Tab)
            {
                MainWindow.RemoveView(view);
            }
            else
            {
                _standAloneViewWindows[view].CloseForReal();
                _standAloneViewWindows.Remove(view);
            }
            return CloseResult.Closed;
        }

        public CloseResult CloseAllViews(CloseViewsMode closeViewsMode)
        {
            // The loop stops at the first refusal: with three views where the second refuses, the
            // first is closed, the second and third stay open, and Cancelled is returned.
            foreach (var view in GetViews())
            {
                var closeResult = CloseView(view, closeViewsMode);

                if (closeResult == CloseResult.Cancelled)
                {
                    return closeResult;
                }
            }

            return CloseResult.Closed;
        }

        public void ExpandAllNodes()
        {
            MainWindow.browserTreeControl.ExpandAllNodes();
        }

        public bool IsDraggingTreeObjects => DraggedTreeObjects != null && DraggedTreeObjects.Any();

        public IEnumerable<ITreeObject> DraggedTreeObjects => _draggedTreeObjects;

        public void DragTreeObjects(IEnumerable<ITreeObject> treeObjects)
        {
            _draggedTreeObjects = treeObjects.ToList();
            // DoDragDrop blocks until the drop ends; the payload is an empty object, so drop
            // targets read DraggedTreeObjects instead.
            DragDrop.DoDragDrop(MainWindow, new object(), DragDropEffects.Copy | DragDropEffects.Move);
            // Clearing the list makes IsDraggingTreeObjects false once the drag is over.
            _draggedTreeObjects.Clear();
        }

        public void ResetTree()
        {
            MainWindow.InitializeBrowserTree();
        }

        public bool ShowWaitCursor
        {
            get { return MainWindow.ShowWaitCursor; }
            set { MainWindow.ShowWaitCursor = value; }
        }

        public bool ShowDialog(Window window)
        { 
            return ShowDialog(window, MainWindow);
        }

        public bool ShowDialog(Window window, Window parent)
        {
            window.Owner = parent;

            // ShowDialog returns a nullable bool, so both null and false become false.
            return window.ShowDialog().GetValueOrDefault();
        }

        public bool ShowDialog(IDialogControl dialogControl)
        {
            return ShowDialog(dialogControl, MainWindow);
        }

        public bool ShowDialog(IDialogControl dialogControl, Window parent)
        {
            // The cast requires the control to derive from DialogControlBase.
            var dialogControlBase = (DialogControlBase) dialogControl;
            var dialogWindow = new DialogWindow();
            dialogControlBase.Window = dialogWindow;
            dialogWindow.Icon = MainWindow.Icon;
            dialogWindow.SetDialogControl(dialogControlBase);
            // Wiring Closing lets the control cancel the close; wiring Activated gives it its
            // one-time activation hook.
            dialogWindow.Closing += dialogControl.PreviewOnClosing;
            dialogWindow.Activated += dialogControl.OnActivated;
            dialogWindow.Owner = parent;
            // A dialog is listed only during its modal loop, so nested dialogs appear in the order
            // they were opened.
            _openDialogs.Add(dialogControl);
            var result = dialogWindow.ShowDialog().GetValueOrDefault();
            _openDialogs.Remove(dialogControl);
            return result;
        }

        public IEnumerable<IDialogControl> GetOpenDialogs()
        {
            // Returns the live list, not a copy as GetViews does.
            return _openDialogs;
        }

        public MainWindow MainWindow { get; }
    }
}
