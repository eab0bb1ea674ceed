/*
 * Applies per-cell background colours from the document table after the wrapped style has run.
 * Only cells whose BackgroundColor is set are touched, and each is mapped from its zero-based
 * document position to the matching 1-based Word cell.
 */
using ValleVex.Reporting.WordTable.Styling;
using Microsoft.Office.Interop.Word;

namespace ValleVex.Reporting.WordTable.StyleDecorators
{
    public class CellSpecificColorsStyleDecorator : WordTableStyleDecorator
    {
        private readonly ITableColorStyler _tableColorStyler;

        public CellSpecificColorsStyleDecorator(IWordTableStyle tableStyle, ITableColorStyler tableColorStyler) : base(tableStyle)
        {
            _tableColorStyler = tableColorStyler;
        }

        public override void StyleTable(DocumentTable documentTable, Table wordTable)
        {
            base.StyleTable(documentTable, wordTable);

            // Document row 0 is Word row 1, or Word row 2 when the title is the table's first line.
            var titleRows = documentTable.IsFirstRowHeader ? 0 : 1;
            for (var row = 0; row < documentTable.Rows.Count; row++)
            {
                for (var col = 0; col < documentTable.Columns.Count; col++)
                {
                    var tableCell = documentTable[row, col];
                    if (tableCell.BackgroundColor != null)
                    {
                        // Example: without a header-first row, document cell [0, 2] becomes Word
                        // cell (0 + 1 + 1, 2 + 1) = (2, 3); with IsFirstRowHeader it becomes (1,
                        // 3).
                        var wordTableCell = wordTable.Cell(row + WordTableOffset + titleRows, col + WordTableOffset);
                        _tableColorStyler.SetCellColor(wordTableCell, tableCell.BackgroundColor.Value);
                    }
                }
            }
        }
    }
}
