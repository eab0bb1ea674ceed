/*
 * Wraps an IExplorerCell for binding. Text reads and writes the cell, and PushTextToView sets it
 * and raises change notifications for every property. CompareTo orders cells by the wrapped cells'
 * own comparison.
 */
using System;
using ValleVex.ManagerShell.Interfaces.Explorer;
using ValleVex.Wpf.ViewModels;

namespace ValleVex.ManagerShell.Views.ExplorerView.ViewModels
{
    public class ExplorerCellViewModel : ViewModelBase, IComparable
    {
        private readonly IExplorerCell _explorerCell;

		public ExplorerCellViewModel(IExplorerCell explorerCell)
		{
			_explorerCell = explorerCell;
		}

        public string Text
        {
            get => _explorerCell.Text;
            set => Set(value, () => Text, x => _explorerCell.Text = x);
        }

        public void PushTextToView(string text)
        {
            Text = text;
            FireAllPropertiesChanged();
        }

        public int CompareTo(object obj)
        {
            // obj must be an ExplorerCellViewModel; any other type fails the cast.
            var other = (ExplorerCellViewModel) obj;
            return _explorerCell.CompareTo(other._explorerCell);
        }
    }
}
