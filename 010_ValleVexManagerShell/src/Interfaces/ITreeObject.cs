/*
 * Defines a node in a tree. The node supplies its own context menu items, clipboard, delete,
 * rename and drag-and-drop handling, children, columns, cells, text and images. Each capability
 * flag, such as IsCopyPossible, pairs with a matching On... handler. Changes are announced through
 * the ChildrenChanged and PropertiesChanged events. Both events use the TreeObjectEventHandler
 * delegate declared below, which passes a node.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using ValleVex.ManagerShell.Interfaces.Explorer;

namespace ValleVex.ManagerShell.Interfaces
{
    public interface ITreeObject
    {
        IEnumerable<ShellMenuItem> CreateContextMenuItems();
        /// <summary>
        /// Builds menu items for a selection of several nodes, passed in as treeObjects.
        /// </summary>
        IEnumerable<ShellMenuItem> CreatMultiselectShellMenuItems(IList<ITreeObject> treeObjects);
        void OpenView();
        bool IsOpenViewPossible { get; }
        // Cut & copy & paste & delete
        bool IsCopyPossible { get; }
        bool IsPastePossible { get; }
        bool IsCutPossible { get; }
        bool IsDeletePossible { get; }
        // rename
        bool IsRenamePossible { get; }
        // Drag & drop
        bool IsDropAllowed(IEnumerable<ITreeObject> draggedObjects);
        /// <summary>
        /// Takes no argument, unlike the copy, cut, delete and drop handlers, which receive the
        /// nodes concerned.
        /// </summary>
        void OnPaste();
        void OnCopy(IEnumerable<ITreeObject> treeObjects);
        void OnDelete(IEnumerable<ITreeObject> treeObjects);
        void OnCut(IEnumerable<ITreeObject> treeObjects);
        void OnDrop(IEnumerable<ITreeObject> draggedObjects);
        IEnumerable<ITreeObject> GetChildren();
        event TreeObjectEventHandler ChildrenChanged;
        event TreeObjectEventHandler PropertiesChanged;
        bool LazyLoadChildren { get; }
        /// <summary>
        /// Settable, so the parent link is assigned from outside the node.
        /// </summary>
        ITreeObject ParentTreeObject { get; set; }
        void SetName(string name);
        void StartListeningToEvents();
        void StopListeningToEvents();
        bool ValidateName(string name);
        string GetDeveloperInfoString();
        bool IncludeStandardContextMenuItems { get; }
        IEnumerable<ExplorerColumn> GetColumns();
        IEnumerable<IExplorerCell> GetCells();
        string Text { get; }
        BitmapImage SelectedImage { get; }
        IEnumerable<BitmapImage> Images { get; }
        bool IsParentNode { get; }
        bool IsDraggable { get; }
        bool IsExpanded { get; set; }
        bool HasChildren { get; }

        System.Guid Id { get; set; }
    }

    /// <summary>
    /// Event signature shared by ChildrenChanged and PropertiesChanged, carrying a single node.
    /// </summary>
    public delegate void TreeObjectEventHandler(ITreeObject treeObject);
}
