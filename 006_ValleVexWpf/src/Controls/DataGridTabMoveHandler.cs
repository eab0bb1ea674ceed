/*
 * Makes Tab commit the whole row when leaving an edit in the last visible column: BeginningEdit
 * arms a flag, CellEditEnding disarms it, and PreviewKeyDown acts on it.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace ValleVex.Wpf.Controls
{
    public class DatagridTabMoveHandler
    {
        private bool _monitorForTab;
        private readonly DataGrid _dataGrid;

        public DatagridTabMoveHandler(DataGrid dataGrid)
        {
            _dataGrid = dataGrid;
            _dataGrid.BeginningEdit += EditStarting;
            _dataGrid.CellEditEnding += OnCellEditEnding;
            _dataGrid.PreviewKeyDown += KeyDown;
        }

        private void EditStarting(object sender, DataGridBeginningEditEventArgs e)
        {
            if (_dataGrid == null)
                return;

            var columns = _dataGrid.Columns.Where(x => x.Visibility == System.Windows.Visibility.Visible);
            // Uses Columns collection order, not display order; Last() needs at least one visible
            // column.
            if (e.Column == columns.Last())
                _monitorForTab = true;
        }

        private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            _monitorForTab = false;
        }

        private void KeyDown(object sender, KeyEventArgs e)
        {
            // The preview event fires before the grid's own Tab handling ends the cell edit and
            // clears the flag.
            if (e.Key == Key.Tab && _monitorForTab)
                _dataGrid.CommitEdit(DataGridEditingUnit.Row, false);
        }
    }
}
