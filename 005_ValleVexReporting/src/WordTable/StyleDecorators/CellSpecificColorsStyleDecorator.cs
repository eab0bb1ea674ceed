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

            // The loop maps document row 0 to Word row 1. When the Word table has an extra title
            // line above the data, colours land one row higher than the data they belong to.
            for (var row = 0; row < documentTable.Rows.Count; row++)
            {
                for (var col = 0; col < documentTable.Columns.Count; col++)
                {
                    var tableCell = documentTable[row, col];
                    if (tableCell.BackgroundColor != null)
                    {
                        // Only cells with a colour are touched, so cells without one keep the
                        // shading applied by inner styles such as alternate rows.
                        var wordTableCell = wordTable.Cell(row + WordTableOffset, col + WordTableOffset);
                        _tableColorStyler.SetCellColor(wordTableCell, tableCell.BackgroundColor.Value);
                    }
                }
            }
        }
    }
}
