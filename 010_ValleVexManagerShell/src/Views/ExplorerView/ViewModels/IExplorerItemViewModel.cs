/*
 * Contract for an explorer item view model that wraps an ITreeObject. It holds an id, selection
 * and editing flags, and its cells in an observable collection.
 */
using System;
using System.Collections.ObjectModel;
using ValleVex.ManagerShell.Interfaces;

namespace ValleVex.ManagerShell.Views.ExplorerView.ViewModels
{
    public interface IExplorerItemViewModel
    {
        Guid Id { get; set; }
        bool IsSelected { get; set; }
        bool IsEditing { get; set; }
        ITreeObject TreeObject { get; set; }
        ObservableCollection<ExplorerCellViewModel> Items { get; set; }
        /// <summary>
        /// Matches the TreeObjectEventHandler signature, so it can subscribe to a node's
        /// PropertiesChanged event.
        /// </summary>
        void OnTreeObjectPropertiesChanged(ITreeObject treeobject);
    }
}
