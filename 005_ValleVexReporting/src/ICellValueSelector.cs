/*
 * Chooses the object to output for a given cell.
 */
using ValleVex.Reporting.DataStructures.Tabular.Cells;

namespace ValleVex.Reporting
{
    public interface ICellValueSelector
    {
        object GetValue(Cell cell);
    }
}
