/*
 * Merges two Word interop table cells.
 */
using Microsoft.Office.Interop.Word;

namespace ValleVex.Reporting.WordTable.Styling
{
    public interface IWordCellMerger
    {
        void Merge(Cell cell1, Cell cell2);
    }
}
