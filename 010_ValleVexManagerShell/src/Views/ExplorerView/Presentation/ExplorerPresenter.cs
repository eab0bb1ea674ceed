/*
 * Keeps the explorer list in step with the browser tree. Initialize sets the Enter command, gives
 * the view its view model, registers as a tree activation listener and loads the current active
 * object at once. Each activation moves the ChildrenChanged subscription to the new object and
 * reloads. A reload rebuilds every row view model after detaching the old rows' handlers, then
 * sets the columns again. A rename is committed on Enter or when its row loses the selection.
 * Otherwise Enter selects a parent node in the tree or opens the object's view.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using ValleVex.ManagerShell.Gui;
using ValleVex.ManagerShell.Interfaces;
using ValleVex.ManagerShell.Views.ExplorerView.Navigation;
using ValleVex.ManagerShell.Views.ExplorerView.ViewModels;
using ValleVex.Wpf.Commands;
using ValleVex.Wpf.Extensions;

namespace ValleVex.ManagerShell.Views.ExplorerView.Presentation
{
    /// <summary>
    /// Fills the explorer with the children of the object active in the browser tree, and carries
    /// out renames and Enter on its items.
    /// </summary>
    public class ExplorerPresenter : IExplorerPresenter, ITreeObjectActivationEventListener
    {
        private readonly ExplorerViewControl _view;
        private readonly ExplorerViewModel _viewModel;
        /// <summary>
        /// Used only by Enter, to give the tree the chain of objects from a root down to the
        /// entered one.
        /// </summary>
        private readonly TreeObjectPathBuilder _treeObjectPathBuilder;

        public ExplorerPresenter(ExplorerViewControl view, ExplorerViewModel viewModel, TreeObjectPathBuilder treeObjectPathBuilder)
        {
            _view = view;
            _viewModel = viewModel;
            _treeObjectPathBuilder = treeObjectPathBuilder;
        }

        public void Initialize()
        {
            _viewModel.EnterCommand = new DelegateCommand(OnEnter);
            _view.ViewModel = _viewModel;

            // Reached through the shell singleton, so the main window and its tree must exist
            // before this runs.
            var browserTree = ShellSingleton.Instance.MainWindow.browserTreeControl;
            browserTree.AddTreeObjectActivationEventListener(this);
            // A tree that already has a selection is shown at once. With none, the list starts
            // empty.
            OnActiveTreeObjectChanged(browserTree.ActiveTreeObject);
        }

        public void OnActiveTreeObjectChanged(ITreeObject activeTreeObject)
        {
            if (_viewModel.ParentTreeObject != null)
            {
                // Only the active object may trigger reloads. Without this, the old parent's
                // changes would keep reloading a list that now shows another object.
                _viewModel.ParentTreeObject.ChildrenChanged -= OnChildrenChanged;
            }
            // Set before LoadItems, which reads the parent from the view model.
            _viewModel.ParentTreeObject = activeTreeObject;
            if (activeTreeObject != null)
            {
                activeTreeObject.ChildrenChanged += OnChildrenChanged;
            }
            LoadItems();
        }

        public void SelectedChanged(IExplorerItemViewModel viewModel)
        {
            // An item that loses the selection while it is renamed keeps the name typed so far.
            if (!viewModel.IsSelected && viewModel.IsEditing)
            {
                CommitRename(viewModel);
            }
        }

        private void OnChildrenChanged(ITreeObject treeObject)
        {
            LoadItems();
        }

        private void LoadItems()
        {
            // The old rows are detached before being replaced. Otherwise their tree objects would
            // keep pushing texts into rows no longer shown.
            foreach (var item in _viewModel.Items)
            {
                item.TreeObject.PropertiesChanged -= item.OnTreeObjectPropertiesChanged;
                item.PropertyChanged -= OnItemPropertyChanged;
            }

            var parentTreeObject = _viewModel.ParentTreeObject;
            // A null parent gives an empty list, which clears the explorer.
            var children = parentTreeObject?.GetChildren().ToList() ?? new List<ITreeObject>();
            var items = new ObservableCollection<ExplorerItemViewModel>();
            foreach (var child in children)
            {
                // This link is what TreeObjectPathBuilder follows upward when the item is entered.
                child.ParentTreeObject = parentTreeObject;
                var item = new ExplorerItemViewModel(child, this);
                child.PropertiesChanged += item.OnTreeObjectPropertiesChanged;
                item.PropertyChanged += OnItemPropertyChanged;
                items.Add(item);
            }
            // The whole collection is replaced rather than edited in place.
            _viewModel.Items = items;

            // The columns describe the children's cells; without children the parent's own are shown.
            var columns = (children.FirstOrDefault() ?? parentTreeObject)?.GetColumns().ToList();
            // With no columns from either the first child or the parent, the columns shown before
            // are kept.
            if (columns != null && columns.Any())
            {
                _view.CreateColumns(columns);
            }
        }

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = (ExplorerItemViewModel)sender;
            // Reacts only when editing turns on, not when it ends.
            if (e.PropertyName == nameof(ExplorerItemViewModel.IsEditing) && item.IsEditing)
            {
                // The text box shows once the template has reacted, so it is focused afterwards.
                _view.Dispatcher.InvokeAsync(() => FocusNameBox(item), DispatcherPriority.Loaded);
            }
        }

        private void FocusNameBox(ExplorerItemViewModel item)
        {
            // ContainerFromItem gives null when the row's container is not generated.
            // FindVisibleTextBox then returns null and nothing is focused.
            var container = _view._listView.ItemContainerGenerator.ContainerFromItem(item) as DependencyObject;
            var nameBox = FindVisibleTextBox(container);
            if (nameBox != null)
            {
                nameBox.FocusLikeChuckNorris();
                nameBox.SelectAll();
            }
        }

        private static TextBox FindVisibleTextBox(DependencyObject element)
        {
            if (element == null)
            {
                return null;
            }
            // Depth-first search for the first TextBox that is visible, so a text box that is
            // present but hidden is skipped.
            if (element is TextBox { IsVisible: true } textBox)
            {
                return textBox;
            }
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var found = FindVisibleTextBox(VisualTreeHelper.GetChild(element, i));
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private void OnEnter()
        {
            // Enter during a rename only commits it; it does not also open the item.
            var editingItem = _viewModel.Items.FirstOrDefault(item => item.IsEditing);
            if (editingItem != null)
            {
                CommitRename(editingItem);
                return;
            }

            var selectedTreeObjects = _viewModel.SelectedTreeObjects.ToList();
            // With no selection, or more than one item selected, Enter does nothing.
            if (selectedTreeObjects.Count != 1)
            {
                return;
            }
            var treeObject = selectedTreeObjects[0];
            // A node with children is entered in the browser tree, as a folder is in a file
            // explorer; any other object opens its view.
            if (treeObject.IsParentNode)
            {
                // Selecting in the tree raises the activation event, which comes back here and
                // reloads the list with this object's children.
                ShellSingleton.Instance.MainWindow.browserTreeControl.SelectTreeObject(_treeObjectPathBuilder.BuildPath(treeObject));
            }
            else if (treeObject.IsOpenViewPossible)
            {
                treeObject.OpenView();
            }
        }

        private static void CommitRename(IExplorerItemViewModel item)
        {
            // Edit mode ends first, so the text box losing focus does not commit a second time.
            item.IsEditing = false;
            // The first cell is taken as the name cell. A row without cells only leaves edit mode.
            var nameCell = item.Items.FirstOrDefault();
            if (nameCell == null)
            {
                return;
            }
            // An empty or rejected name falls back to the object's current text, as in the tree.
            if (!string.IsNullOrEmpty(nameCell.Text) && item.TreeObject.ValidateName(nameCell.Text))
            {
                item.TreeObject.SetName(nameCell.Text);
            }
            else
            {
                // The typed text is discarded and the cell shows the object's current text again.
                nameCell.PushTextToView(item.TreeObject.Text);
            }
        }
    }
}
