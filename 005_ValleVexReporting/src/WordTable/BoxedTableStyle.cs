/*
 * Styles a boxed table in one colour. The title row is shaded and padded, the box gets a single
 * coloured outer border with no inner lines, and the first content row and the last row get extra
 * padding. It then moves the selection down and inserts a small line break, so content written
 * next falls below the table. Because it reads Rows[2], the table needs at least one content row
 * below the title.
 */
using ValleVex.Reporting.OfficeInterop;
using Microsoft.Office.Interop.Word;

namespace ValleVex.Reporting.WordTable
{
    public class BoxedTableStyle : IWordTableStyle
    {
        private readonly IWordDocumentGenerator _wordGenerator;
        private readonly WdColor _color;

        public BoxedTableStyle(IWordDocumentGenerator wordGenerator, WdColor color)
        {
            _wordGenerator = wordGenerator;
            _color = color;
        }

        public void StyleTable(DocumentTable documentTable, Table wordTable)
        {                        
            wordTable.Rows[1].Shading.BackgroundPatternColor = _color;

            wordTable.Cell(1, 1).TopPadding = 6;
            wordTable.Cell(1, 1).BottomPadding = 6;

            wordTable.Borders.OutsideLineStyle = WdLineStyle.wdLineStyleSingle;
            wordTable.Borders.InsideLineStyle = WdLineStyle.wdLineStyleNone;
            wordTable.Borders.OutsideColor = _color;

            foreach (Cell cell in wordTable.Rows[2].Cells)
                cell.TopPadding = 6;
            foreach (Cell cell in wordTable.Rows.Last.Cells)
                cell.BottomPadding = 6;

            _wordGenerator.MoveSelectionDown();
            _wordGenerator.InsertSmallLineBreak();
        }
    }
}
