using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ValleVex.ManagerShell.Interfaces;
using ValleVex.Wpf.Commands;
using ValleVex.Wpf.ViewModels;

namespace ValleVex.ManagerShell.Views.ExplorerView.ViewModels
{
    /// <summary>
    /// The explorer's list: the children of ParentTreeObject, one item each.
    /// </summary>
    public class ExplorerViewModel : ViewModelBase
    {
        private ITreeObject _parentTreeObject;
        private ObservableCollection<ExplorerItemViewModel> _items = new ObservableCollection<ExplorerItemViewModel>();

        public ITreeObject ParentTreeObject
        {
            get => _parentTreeObject;
            set => Set(value, () => ParentTreeObject, x => _parentTreeObject = x);
        }

        public ObservableCollection<ExplorerItemViewModel> Items
        {
            get => _items;
            set => Set(value, () => Items, x => _items = x);
        }

        /// <summary>
        /// Enter on the list: commits a rename in progress, otherwise opens the selected item. Set by
        /// the presenter.
        /// </summary>
        public DelegateCommand EnterCommand { get; set; }

        public IEnumerable<ExplorerItemViewModel> SelectedItems => Items.Where(item => item.IsSelected);

        public IEnumerable<ITreeObject> SelectedTreeObjects => SelectedItems.Select(item => item.TreeObject);

        public void BeginRenameSelectedItem()
        {
            var selectedItems = SelectedItems.ToList();
            // Only a single selected object that allows renaming goes into edit mode.
            if (selectedItems.Count == 1 && selectedItems[0].TreeObject.IsRenamePossible)
            {
                selectedItems[0].IsEditing = true;
            }
        }
    }
}
