using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ValleVex.ManagerShell.Gui;

namespace ValleVex.ManagerShell.Interfaces
{
    /// <summary>
    /// Main shell services: views, dialogs, tree dragging and the main window.
    /// </summary>
    public interface IManagerShell
    {
        IEnumerable<IView> GetViews();

        void AddView(IView view);

        /// <summary>
        /// Gets or sets the Cursor of the ShellTreeView and the MainWindow to slash-circle. Used to indicate that an operation which is in progress should not be disturbed.
        /// DO NOT FORGET TO RESTORE THE WAIT CURSOR TO "FALSE" AS SOON AS POSSIBLE!
        /// </summary>
        bool ShowWaitCursor { get; set; }

        #region Dialog box
        
        /// <summary>
        /// Shows Window as modal dialog box with a WPF style Owner.
        /// Uses MainFrame.This/shell as owner.
        /// MainFrame.IsEnabled will be set to false while showing a dialogbox.
        /// If dialogs are opened on top of this modal dialog, the the shell will
        /// also be set to enabled. The isEnabled therefore needs to be fixed manually.
        /// </summary>
        bool ShowDialog(Window window);

        /// <summary>
        /// Shows Window as modal dialog box with a WPF style Owner.
        /// Uses supplied window as owner.
        /// MainFrame.IsEnabled will be set to false while showing a dialogbox.
        /// If dialogs are opened on top of this modal dialog, the the shell will
        /// also be set to enabled. The isEnabled therefore needs to be fixed manually.
        /// </summary>
        bool ShowDialog(Window window, Window parent);

        /// <summary>
        /// Shows Window as modal dialog box with a WPF style Owner.
        /// Uses supplied window as owner.
        /// MainFrame.IsEnabled will be set to false while showing a dialogbox.
        /// If dialogs are opened on top of this modal dialog, the the shell will
        /// also be set to enabled. The isEnabled therefore needs to be fixed manually.
        /// </summary>
        bool ShowDialog(IDialogControl dialogControl, Window parent);

        /// <summary>
        /// Shows Window as modal dialog box with a WPF style Owner.
        /// Uses supplied window as owner.
        /// MainFrame.IsEnabled will be set to false while showing a dialogbox.
        /// If dialogs are opened on top of this modal dialog, the the shell will
        /// also be set to enabled. The isEnabled therefore needs to be fixed manually.
        /// </summary>
        bool ShowDialog(IDialogControl dialogControl);

        /// <summary>
        /// Dialogs currently open through the shell.
        /// </summary>
        IEnumerable<IDialogControl> GetOpenDialogs();

        #endregion

        /// <summary>
        /// With CheckCanClose a view may refuse to close and the result is then Cancelled.
        /// </summary>
        CloseResult CloseAllViews(CloseViewsMode closeViewsMode);
        CloseResult CloseView(IView view, CloseViewsMode closeViewsMode);

        void ExpandAllNodes();

        /// <summary>
        /// True while a tree drag started through DragTreeObjects is running; drop targets read
        /// DraggedTreeObjects.
        /// </summary>
        bool IsDraggingTreeObjects { get;}
        IEnumerable<ITreeObject> DraggedTreeObjects { get; }
        void DragTreeObjects(IEnumerable<ITreeObject> treeObjects);

        /// <summary>
        /// Rebuilds the browser tree.
        /// </summary>
        void ResetTree();

        MainWindow MainWindow { get;  }
    }
}
