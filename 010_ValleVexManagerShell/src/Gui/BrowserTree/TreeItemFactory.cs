/*
 * Creates TreeItem nodes for tree objects and attaches the three callbacks given at construction.
 * Every node made by one factory therefore reports child changes, property changes and expansion
 * to the same handlers. UnregisterEventsForTreeobject removes only the two tree-object
 * subscriptions.
 */
using System.Windows;
using ValleVex.ManagerShell.Interfaces;

namespace ValleVex.ManagerShell.Gui.BrowserTree
{
    class TreeItemFactory
    {
        private readonly TreeObjectEventHandler _childrenChangedCallback;
        private readonly TreeObjectEventHandler _propertiesChangedCallback;
        private readonly RoutedEventHandler _itemExpandedCallback;

        public TreeItemFactory(TreeObjectEventHandler childrenChangedCallback, TreeObjectEventHandler propertiesChangedCallback, RoutedEventHandler itemExpandedCallback)
        {
            _itemExpandedCallback = itemExpandedCallback;
            _propertiesChangedCallback = propertiesChangedCallback;
            _childrenChangedCallback = childrenChangedCallback;
        }

        public TreeItem CreateTreeItem(ITreeObject treeObject)
        {
            var newNode = new TreeItem(treeObject);
            newNode.EditableTextBoxText = treeObject.Text;
            // The tree object is kept in Tag; TreeItemSynchronizer matches nodes to objects by
            // reference through this Tag.
            newNode.Tag = treeObject;
            treeObject.ChildrenChanged += _childrenChangedCallback;
            treeObject.PropertiesChanged += _propertiesChangedCallback;
            newNode.Expanded += _itemExpandedCallback;
            newNode.VerticalContentAlignment = VerticalAlignment.Bottom;
            newNode.VerticalAlignment = VerticalAlignment.Bottom;

            // A DummyTreeItem child gives the node an expander before its real children exist;
            // TreeItemSynchronizer removes it when it fills in the children.
            if (treeObject.IsParentNode && treeObject.HasChildren)
                newNode.Items.Add(new DummyTreeItem());

            return newNode;
        }

        public void UnregisterEventsForTreeobject(ITreeObject treeObject)
        {
            treeObject.ChildrenChanged -= _childrenChangedCallback;
            treeObject.PropertiesChanged -= _propertiesChangedCallback;
        }
    }
}
