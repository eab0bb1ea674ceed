using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ValleVex.Extensions;
using ValleVex.ManagerShell.Interfaces;
using ValleVex.ManagerShell.Utils;

namespace ValleVex.ManagerShell.Gui.BrowserTree
{
    /// <summary>
    /// The shell's browser tree: one item for each root node. Children are loaded when an item
    /// expands, or at once for nodes that do not load lazily, and follow ChildrenChanged.
    /// </summary>
    public class BrowserTreeControl : TreeView
    {
        private readonly TreeItemFactory _treeItemFactory;
        private readonly List<ITreeObjectActivationEventListener> _activationEventListeners = new List<ITreeObjectActivationEventListener>();

        public BrowserTreeControl()
        {
            _treeItemFactory = new TreeItemFactory(OnChildrenChanged, OnPropertiesChanged, OnItemExpanded);
            SelectedItemChanged += OnSelectedItemChanged;
            ContextMenuOpening += OnContextMenuOpening;
        }

        /// <summary>
        /// The tree object of the selected item, or null.
        /// </summary>
        public ITreeObject ActiveTreeObject => (SelectedItem as TreeItem)?.TreeObject;

        public void AddTreeObjectActivationEventListener(ITreeObjectActivationEventListener listener)
        {
            _activationEventListeners.Add(listener);
        }

        /// <summary>
        /// Drops the current items and builds the tree again from the root nodes.
        /// </summary>
        public void Initialize(IEnumerable<ITreeObject> rootNodes)
        {
            foreach (var treeItem in Items.OfType<TreeItem>())
            {
                Unregister(treeItem);
            }
            Items.Clear();

            foreach (var rootNode in rootNodes)
            {
                var treeItem = _treeItemFactory.CreateTreeItem(rootNode);
                rootNode.StartListeningToEvents();
                Items.Add(treeItem);
                LoadChildrenUnlessLazy(treeItem);
                treeItem.IsExpanded = rootNode.IsExpanded;
            }
        }

        public void ExpandAllNodes()
        {
            foreach (var treeItem in Items.OfType<TreeItem>().ToList())
            {
                ExpandAll(treeItem);
            }
        }

        private static void ExpandAll(TreeItem treeItem)
        {
            // Expanding loads the children, which are then expanded in turn.
            treeItem.IsExpanded = true;
            foreach (var childItem in treeItem.Items.OfType<TreeItem>().ToList())
            {
                ExpandAll(childItem);
            }
        }

        /// <summary>
        /// Expands the items along the path, from a root node down, and selects the last one.
        /// </summary>
        public void SelectTreeObject(IEnumerable<ITreeObject> path)
        {
            ItemsControl parent = this;
            TreeItem treeItem = null;
            foreach (var treeObject in path)
            {
                if (treeItem != null)
                {
                    treeItem.IsExpanded = true;
                }
                treeItem = parent.Items.OfType<TreeItem>().FirstOrDefault(item => item.TreeObject == treeObject);
                if (treeItem == null)
                {
                    return;
                }
                parent = treeItem;
            }
            if (treeItem != null)
            {
                treeItem.IsSelected = true;
            }
        }

        private void LoadChildrenUnlessLazy(TreeItem treeItem)
        {
            if (!treeItem.TreeObject.LazyLoadChildren)
            {
                LoadChildren(treeItem);
            }
        }

        private void LoadChildren(TreeItem treeItem)
        {
            var treeObject = treeItem.TreeObject;
            if (!treeObject.IsParentNode)
            {
                return;
            }

            var children = treeObject.GetChildren().ToList();
            foreach (var child in children)
            {
                child.ParentTreeObject = treeObject;
            }
            var synchronizer = new TreeItemSynchronizer(treeItem, children, _treeItemFactory);
            synchronizer.SynchronizeChildren();
            treeItem.HasLoadedChildren = true;

            foreach (var childItem in treeItem.Items.OfType<TreeItem>().Where(item => synchronizer.AddedTreeObjects.Contains(item.TreeObject)).ToList())
            {
                LoadChildrenUnlessLazy(childItem);
            }
        }

        private void OnItemExpanded(object sender, RoutedEventArgs e)
        {
            // Expanded bubbles through every parent item, and each has this handler; only the item
            // that expanded loads.
            if (e.OriginalSource != sender)
            {
                return;
            }
            var treeItem = (TreeItem)sender;
            if (!treeItem.HasLoadedChildren)
            {
                LoadChildren(treeItem);
            }
        }

        private void OnChildrenChanged(ITreeObject treeObject)
        {
            var treeItem = FindTreeItem(treeObject);
            if (treeItem == null)
            {
                return;
            }
            if (treeItem.HasLoadedChildren)
            {
                LoadChildren(treeItem);
                return;
            }
            // Children not loaded yet: only the placeholder that shows the expander follows.
            treeItem.Items.Clear();
            if (treeObject.IsParentNode && treeObject.HasChildren)
            {
                treeItem.Items.Add(new DummyTreeItem());
            }
        }

        private void OnPropertiesChanged(ITreeObject treeObject)
        {
            // A renamed object may move: its parent's items are put in the parent's order again.
            var treeItem = FindTreeItem(treeObject);
            if (treeItem != null && ItemsControlFromItemContainer(treeItem) is TreeItem parentItem)
            {
                LoadChildren(parentItem);
            }
        }

        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            foreach (var listener in _activationEventListeners)
            {
                listener.OnActiveTreeObjectChanged(ActiveTreeObject);
            }
        }

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // A right press selects the item under the mouse first, so the selected item is the
            // one whose menu opens.
            if (SelectedItem is not TreeItem treeItem)
            {
                return;
            }
            new MenuFactory().FillContextMenu(treeItem.ContextMenu, treeItem.TreeObject.ParentTreeObject, treeItem.TreeObject.AsList(), treeItem.BeginEdit);
        }

        private TreeItem FindTreeItem(ITreeObject treeObject)
        {
            return AllTreeItems(Items).FirstOrDefault(item => item.TreeObject == treeObject);
        }

        private static IEnumerable<TreeItem> AllTreeItems(ItemCollection items)
        {
            return items.OfType<TreeItem>().SelectMany(item => AllTreeItems(item.Items).Prepend(item));
        }

        private void Unregister(TreeItem treeItem)
        {
            _treeItemFactory.UnregisterEventsForTreeobject(treeItem.TreeObject);
            treeItem.TreeObject.StopListeningToEvents();
            foreach (var childItem in treeItem.Items.OfType<TreeItem>())
            {
                Unregister(childItem);
            }
        }
    }
}
