/*
 * Makes a TreeItem's children match a list of tree objects. Nodes whose object is no longer in the
 * list are removed, nodes for new objects are created through TreeItemFactory, then all nodes are
 * reordered to the list's order and their text and image refreshed. Objects are compared by
 * reference through each node's Tag. The list is copied at construction, so later changes to the
 * source are not seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleVex.ManagerShell.Interfaces;

namespace ValleVex.ManagerShell.Gui.BrowserTree
{
    class TreeItemSynchronizer
    {
        private readonly TreeItem _parentNode;
        private readonly List<ITreeObject> _childTreeObjects;
        private readonly TreeItemFactory _nodeFactory;

        public TreeItemSynchronizer(TreeItem parentNode, IEnumerable<ITreeObject> childTreeObjects, TreeItemFactory nodeFactory)
        {
            _childTreeObjects = childTreeObjects.ToList();
            _parentNode = parentNode;
            _nodeFactory = nodeFactory;
        }

        public void SynchronizeChildren()
        {
            // Dummies must be removed first, because OrderTreeNodes and UpdateNodeProperties cast
            // every item to TreeItem.
            RemoveAnyDummyTreeNodes();

            // Both lookups end in ToList, so the two sets are fixed before Items is changed below.
            AddedTreeObjects = FindAddedTreeNodes();
            RemovedTreeNodes = FindRemovedTreeNodes();

            foreach (var node in RemovedTreeNodes)
            {
                _parentNode.Items.Remove(node);
                var nodeTag = (ITreeObject)node.Tag;
                nodeTag.StopListeningToEvents();
            }

            foreach (var treeObject in AddedTreeObjects)
            {
                var newNode = _nodeFactory.CreateTreeItem(treeObject);
                newNode.IsExpanded = treeObject.IsExpanded;
                treeObject.StartListeningToEvents();
                _parentNode.Items.Add(newNode);
            }

            // Ordering comes after removals and additions, because it needs Items to hold exactly
            // one node per listed object, matching the list's count.
            OrderTreeNodes();
            UpdateNodeProperties();
        }

        private void UpdateNodeProperties()
        {
            foreach (TreeItem treeItem in _parentNode.Items)
            {
                var treeObject = (ITreeObject) treeItem.Tag;
                treeItem.EditableTextBoxText = treeObject.Text;
                treeItem.SetImage(treeObject.SelectedImage);
            }
        }

        private void RemoveAnyDummyTreeNodes()
        {
            for (int nodeIndex = 0; nodeIndex < _parentNode.Items.Count; nodeIndex++)
            {
                if (_parentNode.Items[nodeIndex] is DummyTreeItem)
                    _parentNode.Items.Remove(_parentNode.Items[nodeIndex]);
            }
        }

        private void OrderTreeNodes()
        {
            for (int i = 0; i < _parentNode.Items.Count; i++)
            {
                var treeObject = (ITreeObject)((TreeItem)_parentNode.Items[i]).Tag;
                // Example: items [B, A] and list [A, B]. At i=0, B differs, so A's node is moved
                // to index 0, giving [A, B]; at i=1, B matches.
                if (treeObject != _childTreeObjects[i])
                {
                    var node = ChildNodes.Single(n => n.Tag == _childTreeObjects[i]);
                    _parentNode.Items.Remove(node);
                    _parentNode.Items.Insert(i, node);
                }
            }
        }

        private IEnumerable<TreeItem> FindRemovedTreeNodes()
        {
            return ChildNodes.Where(n => _childTreeObjects.All(to=>!ReferenceEquals(n.Tag,to))).ToList();
        }

        private IEnumerable<ITreeObject> FindAddedTreeNodes()
        {
            return _childTreeObjects.Where(to => ChildNodes.All(n => !ReferenceEquals(n.Tag,to))).ToList();
        }

        public IEnumerable<ITreeObject> AddedTreeObjects { get; private set; }

        public IEnumerable<TreeItem> RemovedTreeNodes { get; private set; }

        private IEnumerable<TreeItem> ChildNodes
        {
            get { return _parentNode.Items.OfType<TreeItem>(); }
        }
    }
}
