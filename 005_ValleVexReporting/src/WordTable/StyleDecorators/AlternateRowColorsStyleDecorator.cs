/*
 * Adds alternating row shading on top of the wrapped style. The wrapped style runs first; then
 * each Word row whose 1-based index passes IsEven is passed to the colour styler, with the title
 * or header row counted as row 1.
 */
using ValleVex.Reporting.WordTable.Styling;
using Microsoft.Office.Interop.Word;

namespace ValleVex.Reporting.WordTable.StyleDecorators
{
    public class AlternateRowColorsStyleDecorator : WordTableStyleDecorator
    {
        private readonly ITableColorStyler _tableColorStyler;
        
        public AlternateRowColorsStyleDecorator(IWordTableStyle tableStyle, ITableColorStyler tableColorStyler) : base(tableStyle)
        {
            _tableColorStyler = tableColorStyler;
        }

        public override void StyleTable(DocumentTable documentTable, Table wordTable)
        {
            base.StyleTable(documentTable, wordTable);

            // Rows are visited from 1 through Rows.Count inclusive because Word indexes rows from
            // 1.
            for (var row = WordTableOffset; row <= wordTable.Rows.Count; row++)
            {
                if(row.IsEven())
                {
                    Row wordTableRow = wordTable.Rows[row];
                    _tableColorStyler.SetAlternateRowColor(wordTableRow);
                }
            }
        }
    }
}
