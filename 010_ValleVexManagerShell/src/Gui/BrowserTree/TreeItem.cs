/*
 * WPF tree node that shows one ITreeObject through a TreeItemControl header and links mouse,
 * drag-and-drop and expand events to that object and to the shell. The constructor that takes a
 * tree object binds it, subscribes to its property changes and sets its image; callers set the
 * text through EditableTextBoxText. Drag state is kept in the shell singleton. A mouse move on the
 * last pressed item starts a drag, and drag-over, drag-enter and drop ask the target's tree object
 * whether it accepts the dragged objects.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using ValleVex.Extensions;
using ValleVex.ManagerShell.Interfaces;
using DragEventArgs = System.Windows.DragEventArgs;
using DragEventHandler = System.Windows.DragEventHandler;

namespace ValleVex.ManagerShell.Gui.BrowserTree
{
    public class TreeItem : TreeViewItem
    {
        public TreeItem()
        {
            Drop += OnDrop;

            MouseMove += OnMouseMove;
            PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;

            _treeItemControl = new TreeItemControl();
            DragOver += OnDragOverOrDragEnter;
            DragEnter += OnDragOverOrDragEnter;

            Header = _treeItemControl;
            InitializeContextMenu();
        }

        /// <summary>
        /// Shared by all items. PreviewMouseLeftButtonDown tunnels from the tree root inward, so
        /// after a click this holds the innermost item under the pointer, for example a grandchild
        /// rather than its parent.
        /// </summary>
        private static TreeItem _lastClickedTreeItem;

        public TreeItem(ITreeObject treeObject) : this()
        {
            TreeObject = treeObject;
            AllowDrop = true;
            treeObject.PropertiesChanged += TreeObjectPropertiesChanged;
            _treeItemControl.SetImage(treeObject.SelectedImage);
            OnAfterInit();
        }

        private void InitializeContextMenu()
        {
            ContextMenu = new ContextMenu();
            ContextMenu.Items.Add("");
            // With custom placement, WPF calls GetCustomPopupPlacement, which opens the menu at
            // offset (50, 9) from the item's top-left corner and tries the horizontal axis first.
            ContextMenuService.SetPlacement(this, PlacementMode.Custom);
            ContextMenu.CustomPopupPlacementCallback = GetCustomPopupPlacement;
        }

        private CustomPopupPlacement[] GetCustomPopupPlacement(Size popupsize, Size targetsize, Point offset)
        {
            var customPopupPlacement1 = new CustomPopupPlacement
                                            {
                                                Point = new Point(50, 9),
                                                PrimaryAxis = PopupPrimaryAxis.Horizontal
                                            };
            return new[] {customPopupPlacement1};
        }

        public bool IsEditing { get; set; }
        private readonly TreeItemControl _treeItemControl;

        public ITreeObject TreeObject;

        public string EditableTextBoxText
        {
            set { _treeItemControl.SetText(value); }
        }

        public void SetImage(System.Windows.Media.Imaging.BitmapImage image)
        {
            _treeItemControl.SetImage(image);
        }

        private bool _hasLoadedChildren;
        private bool _isDoubleClickInitiated;

        /// <summary>
        /// If the tree object does not lazy-load its children, they count as already loaded and the
        /// stored flag is ignored.
        /// </summary>
        public bool HasLoadedChildren
        {
            get
            {
                if (!TreeObject.LazyLoadChildren) return true;
                return _hasLoadedChildren;
            }
            set { _hasLoadedChildren = value; }
        }

        private void OnAfterInit()
        {
            PreviewMouseRightButtonDown += OnTreeViewItemPreviewMouseRightButtonDown;
            _treeItemControl.Init(this);
            TreeObject.PropertiesChanged += TreeObjectPropertiesChanged;
        }

        private void OnTreeViewItemPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Selecting the item on right-button preview makes the item under the pointer the
            // selected one before its context menu opens.
            IsSelected = true;
        }

        public void BeginEdit()
        {
            _treeItemControl.BeginEdit();
        }

        public void EndEdit()
        {
            _treeItemControl.ConfirmEdit();
        }

        private void TreeObjectPropertiesChanged(ITreeObject treeObject)
        {
            _treeItemControl.SetText(treeObject.Text);
            _treeItemControl.SetImage(treeObject.SelectedImage);
        }

        protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
        {
            // Marks the next expand or collapse as coming from a double click, so that OnExpanded
            // or OnCollapsed reverses it.
            _isDoubleClickInitiated = true;
            base.OnPreviewMouseDoubleClick(e);
        }

        protected override void OnCollapsed(RoutedEventArgs e)
        {
            //Don't allow to collapse with a double click on white space on the treenode row. Expand the node instead.
            if (_isDoubleClickInitiated)
            {
                // The flag is cleared first because setting IsExpanded re-enters OnExpanded, which
                // would otherwise see the flag and collapse the node again.
                _isDoubleClickInitiated = false;
                IsExpanded = true;
            }
            else
                base.OnCollapsed(e);
            // Copies the final state, after any reversal, to the tree object.
            TreeObject.IsExpanded = IsExpanded;
        }

        protected override void OnExpanded(RoutedEventArgs e)
        {
            //Don't allow to expand with a double click on white space on the treenode row. Collapse the node instead.
            if (_isDoubleClickInitiated)
            {
                // Cleared before IsExpanded changes, because that change runs OnCollapsed, which
                // must then take its normal path.
                _isDoubleClickInitiated = false;
                IsExpanded = false;
            }
            else
                base.OnExpanded(e);
            TreeObject.IsExpanded = IsExpanded;
        }

        private void OnDragOverOrDragEnter(object sender, DragEventArgs e)
        {
            var draggedObjects = ShellSingleton.Instance.DraggedTreeObjects;
            var isAllowed = TreeObject.IsDropAllowed(draggedObjects);
            e.Effects = isAllowed ? System.Windows.DragDropEffects.Move : System.Windows.DragDropEffects.None;
            // Marking the event handled stops it bubbling to ancestor items, whose own handler
            // would otherwise replace this effect with theirs.
            e.Handled = true;
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _lastClickedTreeItem = this;
        }

        public void OnMouseMove(object sender, MouseEventArgs e)
        {
            // MouseMove also bubbles to ancestor items. The _lastClickedTreeItem check lets only
            // the pressed item start a drag, and the IsDraggingTreeObjects check stops a second
            // drag from starting while one is running.
            if (!ShellSingleton.Instance.IsDraggingTreeObjects &&
                !IsEditing &&
                e.LeftButton == MouseButtonState.Pressed &&
                _lastClickedTreeItem == this &&
                TreeObject.IsDraggable)
            {
                var treeObjectAsList = TreeObject.AsList();
                ShellSingleton.Instance.DragTreeObjects(treeObjectAsList);
            }
        }

        public void OnDrop(object sender, DragEventArgs e)
        {
            // When no shell drag is in progress, the event is left unhandled and keeps bubbling.
            if (!ShellSingleton.Instance.IsDraggingTreeObjects)
                return;

            var draggedObjects = ShellSingleton.Instance.DraggedTreeObjects;
            if (TreeObject.IsDropAllowed(draggedObjects))
            {
                TreeObject.OnDrop(draggedObjects);
            }
            // Marked handled even when the drop is refused, so ancestor items never receive the
            // same drop.
            e.Handled = true;
        }
    }
}
