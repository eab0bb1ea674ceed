/*
 * When the title was written as the first line of the table, merges that first Word row into one
 * cell spanning all columns, after the wrapped style has run. Header-first tables hold no title
 * line there, and single-column tables have nothing to merge, so both are left alone.
 */
using ValleVex.Reporting.WordTable.Styling;
using Microsoft.Office.Interop.Word;

namespace ValleVex.Reporting.WordTable.StyleDecorators
{
    public class TableTitleHeaderStyleDecorator : WordTableStyleDecorator
    {
        private readonly IWordCellMerger _cellMerger;

        public TableTitleHeaderStyleDecorator(IWordTableStyle tableStyle, IWordCellMerger cellMerger) : base(tableStyle)
        {
                _cellMerger = cellMerger;
        }

        public override void StyleTable(DocumentTable documentTable, Table wordTable)
        {
            base.StyleTable(documentTable, wordTable);

            if (wordTable.Columns.Count > 1 && !documentTable.IsFirstRowHeader)
            {
                Row firstTableRow = wordTable.Rows.First;
                Cell firstCell = firstTableRow.Cells[1];
                Cell lastCell = firstTableRow.Cells[firstTableRow.Cells.Count];
                _cellMerger.Merge(firstCell, lastCell);
            }
        }
    }
}
