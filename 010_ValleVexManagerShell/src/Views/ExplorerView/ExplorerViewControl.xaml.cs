/*
 * Code-behind for the explorer list. It builds the grid columns, sorts by a clicked header, and
 * turns mouse input into selection, rename, open, drag, drop and context-menu actions on
 * ExplorerItemViewModel items. Left-button presses and releases go through its own preview
 * handlers first and are then forwarded to a ClickService created without its own registration.
 * That service delays single clicks, so a single click on the already selected item starts a
 * rename and a double click runs the view model's EnterCommand. The flags _wasSelectedItemClicked
 * and _useCustomClickHandling are set on button down and read on button up, single click and mouse
 * move. Initialize hands the control to an ExplorerPresenter with a fresh view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using ValleVex.ManagerShell.Interfaces;
using ValleVex.ManagerShell.Interfaces.Explorer;
using ValleVex.ManagerShell.Properties;
using ValleVex.ManagerShell.Utils;
using ValleVex.ManagerShell.Views.ExplorerView.Navigation;
using ValleVex.ManagerShell.Views.ExplorerView.Presentation;
using ValleVex.ManagerShell.Views.ExplorerView.ViewModels;
using ValleVex.Wpf.Extensions;

namespace ValleVex.ManagerShell.Views.ExplorerView
{
    /// <summary>
    /// Represents the explorer.
    /// </summary>
    public partial class ExplorerViewControl : WpfViewBase
    {
        /// <summary>
        /// True when the press landed on the only selected item while it was not being edited; a
        /// later delayed single click then starts a rename.
        /// </summary>
        private bool _wasSelectedItemClicked;
        /// <summary>
        /// Set by a press on an already selected item without Ctrl or Shift. The press is then
        /// marked handled so the list keeps a multi-selection for dragging, and the selection is
        /// reduced on release unless a drag started.
        /// </summary>
        private bool _useCustomClickHandling;
        /// <summary>
        /// Together with _lastDirection, decides whether a header click flips the sort or restarts
        /// at ascending.
        /// </summary>
        private GridViewColumn _lastColumnClicked;
        private ListSortDirection _lastDirection;
        private readonly ClickService _clickService;

        public ExplorerViewControl()
        {
            InitializeComponent();
            // Without registration, so the preview handlers here run their own logic before
            // forwarding each event to the service.
            _clickService = ClickService.CreateWithoutEventRegistration(_listView);
            _clickService.SingleClick += OnListViewSingleClick;
            _clickService.DoubleClick += OnListViewDoubleClick;
        }

        /// <summary>
        /// Gets the control title.
        /// </summary>
        public override string Title => Properties.Resources.EXPLORER;

        /// <summary>
        /// Gets the control icon.
        /// </summary>
        protected override ResourceImage Icon => ResourceImages.Explorer;

        /// <summary>
        /// Gets the control icon.
        /// </summary>
        public override System.Windows.Media.Imaging.BitmapImage BitmapImage => ResourceImages.Explorer;

        /// <summary>
        /// Gets whether the view is permanently open.
        /// </summary>
        public override bool IsPermanentlyOpen => true;

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        public ExplorerViewModel ViewModel
        {
            get => (ExplorerViewModel) DataContext;
            set => DataContext = value;
        }

        /// <summary>
        /// Gets the <see cref="ITreeObject"/> associated with this control.
        /// </summary>
        public ITreeObject ParentTreeObject => ViewModel.ParentTreeObject;

        /// <summary>
        /// Creates the columns to be displayed.
        /// </summary>
        /// <param name="columns">Collection of column info objects.</param>
        public void CreateColumns(IEnumerable<ExplorerColumn> columns)
        {
            // Each call replaces all previous columns.
            _gridView.Columns.Clear();

            var columnNumber = 0;
            foreach (var column in columns)
            {
                var newColumn = new GridViewColumn
                {
                    Header = column.Text,
                    Width = column.Width
                };

                // The first column gets the name template from the control's resources. Each later
                // column n shows Items[n].Text, so the third column (n = 2) binds to
                // Items[2].Text.
                if (columnNumber == 0)
                {
                    newColumn.CellTemplate = (DataTemplate) Resources["nameCellTemplate"];
                }
                else
                {
                    var template = MakeColumnTemplate(columnNumber, column.TextAlignment);
                    newColumn.CellTemplate = template;
                }

                _gridView.Columns.Add(newColumn);

                columnNumber++;
            }

            // Requires at least one column, since Columns[0] throws on an empty list. Because
            // _lastDirection starts as Ascending, the first click on column 0 sorts it descending,
            // while any other column starts ascending.
            _lastColumnClicked = _gridView.Columns[0];
        }

        private DataTemplate MakeColumnTemplate(int columnIndex, ColumnAlignment textAlign)
        {
            // The template is built as XAML and parsed so the binding path can include the column
            // index; the default namespace is the WPF presentation namespace that XamlReader needs
            // to resolve DataTemplate and TextBlock.
            XNamespace ns = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
            var root = new XElement(ns + "DataTemplate",
                new XAttribute("xmlns", ns),
                new XElement(ns + "TextBlock",
                    new XAttribute("Text", "{Binding Items[" + columnIndex + "].Text}"),
                    new XAttribute("HorizontalAlignment", textAlign.ToHorizontalAlignment())               
                )
            );
            return (DataTemplate) XamlReader.Load(root.CreateReader());
        }

        /// <summary>
        /// Initializes the control. 
        /// </summary>
        public void Initialize()
        {
            var explorerPresenter = new ExplorerPresenter(this, new ExplorerViewModel(), new TreeObjectPathBuilder());
            explorerPresenter.Initialize();
        }

        private void OnListViewPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Presses inside an item's edit TextBox keep default behaviour and leave both flags as
            // they were, but are still passed to the click service.
            if (!EventOriginatesFromTextbox(e))
            {
                var hoveredItemViewModel = GetHoveredItemViewModel();
                // Example: with exactly item A selected and not editing, pressing on A sets this.
                // Pressing on another item B, or with two items selected, clears it.
                _wasSelectedItemClicked = _listView.SelectedItems.Count == 1 &&
                                          _listView.SelectedItems[0] == hoveredItemViewModel &&
                                          hoveredItemViewModel.IsEditing == false;

                var isHoveredItemSelected = hoveredItemViewModel != null && hoveredItemViewModel.IsSelected;
                var isCtrlPressed = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
                var isShiftPressed = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;

                // we need custom handling to resolve the conflict between click and drag&drop
                _useCustomClickHandling = isHoveredItemSelected && !isCtrlPressed && !isShiftPressed;
                // Handling the press stops the ListView from collapsing a multi-selection before a
                // drag can start.
                e.Handled = _useCustomClickHandling;
            }

            _clickService.OnUiElementMouseLeftButtonDown(sender, e);
        }

        private bool EventOriginatesFromTextbox(RoutedEventArgs e)
        {
            var dependencyObject = e.OriginalSource as DependencyObject;
            return dependencyObject != null && dependencyObject.HasVisualParentOfType<TextBox>();
        }

        private void OnListViewPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!EventOriginatesFromTextbox(e))
            {
                var hoveredItemViewModel = GetHoveredItemViewModel();
                // A press that turned into a drag has _useCustomClickHandling cleared by the
                // mouse-move handler, so only a plain click on a selected item narrows the
                // selection to that one item.
                if (_useCustomClickHandling && hoveredItemViewModel != null)
                {
                    _listView.SelectedItems.Clear();
                    hoveredItemViewModel.IsSelected = true;
                }
            }

            _clickService.OnUiElementMouseUp(sender, e);
        }

        private ExplorerItemViewModel GetHoveredItemViewModel()
        {
            // SingleOrDefault yields null when no item is under the mouse and throws if more than
            // one container reports IsMouseOver.
            return _listView.Items.OfType<ExplorerItemViewModel>().SingleOrDefault(IsMouseOverViewModel);
        }

        private bool IsMouseOverViewModel(IExplorerItemViewModel itemViewModel)
        {
            // Items without a generated container, such as those scrolled out of a virtualized
            // list, count as not hovered.
            var listViewItem = GetListViewItemFromViewModel(itemViewModel);
            return listViewItem != null && listViewItem.IsMouseOver;
        }

        public void OnListViewSingleClick(object sender, RoutedEventArgs e)
        {
            // Runs only after the double-click interval has passed; a double click stops the timer
            // first, so it never starts a rename.
            if (_wasSelectedItemClicked && !EventOriginatesFromTextbox(e))
            {
                ViewModel.BeginRenameSelectedItem();
            }
        }

        public void OnListViewDoubleClick(object sender, RoutedEventArgs e)
        {
            if (EventOriginatesFromTextbox(e))
            {
                return;
            }

            var hoveredItemViewModel = GetHoveredItemViewModel();
            // Only opens when the second click lands on a selected item; a double click on empty
            // space does nothing.
            if (hoveredItemViewModel != null && hoveredItemViewModel.IsSelected)
            {
                ViewModel.EnterCommand.Execute();
            }
        }

        private void OnListViewPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only while the left button is down, no selected item is being edited,
            // the mouse is over one of the selected items and every selected tree object is
            // draggable.
            var anyItemEditing = ViewModel.SelectedItems.Any(item => item.IsEditing);
            var anyItemHovered = ViewModel.SelectedItems.Any(IsMouseOverViewModel);
            var isDragAllowed = ViewModel.SelectedTreeObjects.All(x => x.IsDraggable);
            var leftButtonPressed = e.LeftButton == MouseButtonState.Pressed;

            if (leftButtonPressed && !anyItemEditing && anyItemHovered && isDragAllowed)
            {
                // Cleared so the following button-up does not reduce the selection after the drag.
                _useCustomClickHandling = false;
                StartDrag(ViewModel.SelectedTreeObjects);
            }
        }

        private ListViewItem GetListViewItemFromViewModel(IExplorerItemViewModel itemViewModel)
        {
            return _listView.ItemContainerGenerator.ContainerFromItem(itemViewModel) as ListViewItem;
        }

        private void StartDrag(IEnumerable<ITreeObject> selectedTreeObjects)
        {
            ShellSingleton.Instance.DragTreeObjects(selectedTreeObjects);
        }

        private void OnLostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            // Reacts only when focus leaves a TextBox whose routed source is a ContentPresenter,
            // that is the inline editor of an item; other focus changes are ignored.
            if (!(e.OriginalSource is TextBox) || !(e.Source is ContentPresenter))
            {
                return;
            }

            var itemViewModel = ((ContentPresenter) e.Source).Content as ExplorerItemViewModel;
            if (itemViewModel != null && itemViewModel.IsEditing)
            {
                // Runs the same EnterCommand a double click uses, for an item still in edit mode.
                ViewModel.EnterCommand.Execute();
            }
        }

        public void DoDrop(object sender, DragEventArgs e)
        {
            // Drops that do not carry tree objects dragged through the shell are ignored, as are
            // drops whose sender is not a list item.
            if (!ShellSingleton.Instance.IsDraggingTreeObjects)
            {
                return;
            }

            var listViewItem = sender as ListViewItem;
            if (listViewItem == null)
            {
                return;
            }

            var itemViewModel = (ExplorerItemViewModel) listViewItem.DataContext;

            // The target item's tree object decides whether it accepts the dragged objects before
            // OnDrop is called.
            if (itemViewModel.TreeObject.IsDropAllowed(ShellSingleton.Instance.DraggedTreeObjects))
            {
                itemViewModel.TreeObject.OnDrop(ShellSingleton.Instance.DraggedTreeObjects);
            }
        }

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var listViewItem = (ListViewItem) sender;

            var clickedViewModel = (ExplorerItemViewModel) listViewItem.DataContext;

            var selectedTreeObjects = _listView.SelectedItems.OfType<ExplorerItemViewModel>().Select(x => x.TreeObject);

            // A new menu is built on every opening, so it reflects the current selection and the
            // clicked item's parent; the callback puts the clicked item into edit mode.
            var contextMenu = new ContextMenu();

            var menuFactory = new MenuFactory();
            menuFactory.FillContextMenu(contextMenu, clickedViewModel.TreeObject.ParentTreeObject, selectedTreeObjects, () => { clickedViewModel.IsEditing = true; });

            listViewItem.ContextMenu = contextMenu;
        }

        private void OnGridViewColumnHeaderClicked(object sender, RoutedEventArgs e)
        {
            var headerClicked = e.OriginalSource as GridViewColumnHeader;

            if (headerClicked == null)
            {
                return;
            }

            // Padding is the filler header to the right of the last column.
            if (headerClicked.Role == GridViewColumnHeaderRole.Padding)
            {
                return; // clicked text outside columns
            }

            var currentColumn = headerClicked.Column;
            ListSortDirection direction;

            // Example: clicking the same header twice sorts ascending, then descending; clicking a
            // different header then starts that one at ascending again.
            if (currentColumn != _lastColumnClicked)
            {
                direction = ListSortDirection.Ascending;
            }
            else
            {
                direction = _lastDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            }

            // The header's position maps to the Items index used by the cell templates, so header
            // 2 sorts by Items[2].
            var columnIndex = _gridView.Columns.IndexOf(headerClicked.Column);
            Sort($"Items[{columnIndex}]", direction);

            _lastColumnClicked = currentColumn;
            _lastDirection = direction;
        }

        private void Sort(string sortBy, ListSortDirection direction)
        {
            // Sorting works on the default collection view of ItemsSource and replaces any earlier
            // sort description, so only one column sorts at a time.
            var dataView = CollectionViewSource.GetDefaultView(_listView.ItemsSource);

            dataView.SortDescriptions.Clear();
            var sortDescription = new SortDescription(sortBy, direction);
            dataView.SortDescriptions.Add(sortDescription);
            dataView.Refresh();
        }

        public void BeginRenameSelectedItem()
        {
            ViewModel.BeginRenameSelectedItem();
        }

        public IEnumerable<ITreeObject> GetSelectedTreeObjects() => ViewModel.SelectedTreeObjects;
    }
}
