/*
 * Lets a view model report the item whose selection changed.
 */
using ValleVex.ManagerShell.Views.ExplorerView.ViewModels;

namespace ValleVex.ManagerShell.Views.ExplorerView.Presentation
{
    public interface IExplorerPresenter
    {
        void SelectedChanged(IExplorerItemViewModel viewModel);
    }
}
