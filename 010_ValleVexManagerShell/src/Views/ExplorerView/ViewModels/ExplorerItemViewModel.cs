using System;
using System.Collections.ObjectModel;
using System.Linq;
using ValleVex.ManagerShell.Interfaces;
using ValleVex.ManagerShell.Views.ExplorerView.Presentation;
using ValleVex.Wpf.ViewModels;

namespace ValleVex.ManagerShell.Views.ExplorerView.ViewModels
{
    /// <summary>
    /// One row of the explorer: a child tree object with one cell view model for each of its
    /// cells. Selection changes are reported to the presenter.
    /// </summary>
    public class ExplorerItemViewModel : ViewModelBase, IExplorerItemViewModel
    {
        private readonly IExplorerPresenter _presenter;
        private bool _isSelected;
        private bool _isEditing;
        private ObservableCollection<ExplorerCellViewModel> _items;

        public ExplorerItemViewModel(ITreeObject treeObject, IExplorerPresenter presenter)
        {
            _presenter = presenter;
            TreeObject = treeObject;
            Id = treeObject.Id;
            _items = new ObservableCollection<ExplorerCellViewModel>(treeObject.GetCells().Select(cell => new ExplorerCellViewModel(cell)));
        }

        public Guid Id { get; set; }

        public ITreeObject TreeObject { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set => Set(value, () => IsSelected, x => _isSelected = x, x => _presenter.SelectedChanged(this));
        }

        public bool IsEditing
        {
            get => _isEditing;
            set => Set(value, () => IsEditing, x => _isEditing = x);
        }

        public ObservableCollection<ExplorerCellViewModel> Items
        {
            get => _items;
            set => Set(value, () => Items, x => _items = x);
        }

        public void OnTreeObjectPropertiesChanged(ITreeObject treeobject)
        {
            // The new texts go into the existing cells, matched by column.
            var cells = treeobject.GetCells().ToList();
            for (var i = 0; i < Items.Count && i < cells.Count; i++)
            {
                Items[i].PushTextToView(cells[i].Text);
            }
            // The image is read through TreeObject.
            FirePropertyChanged(nameof(TreeObject));
        }
    }
}
