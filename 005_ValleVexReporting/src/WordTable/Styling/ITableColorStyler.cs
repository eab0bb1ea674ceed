/*
 * Colours Word table rows and cells; Row and Cell here are Word interop types.
 */
using System.Drawing;
using Microsoft.Office.Interop.Word;

namespace ValleVex.Reporting.WordTable.Styling
{
    public interface ITableColorStyler
    {
        void SetAlternateRowColor(Row row);
        void SetCellColor(Cell cell, Color cellColor);
    }
}
