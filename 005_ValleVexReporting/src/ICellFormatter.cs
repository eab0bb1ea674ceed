/*
 * Chooses a format string for a given cell.
 */
using ValleVex.Reporting.DataStructures.Tabular.Cells;

namespace ValleVex.Reporting
{
    public interface ICellFormatter
    {
        string GetFormat(Cell cell);
    }
}
