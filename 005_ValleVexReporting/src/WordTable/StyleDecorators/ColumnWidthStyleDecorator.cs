/*
 * Gives each column that has WidthInPercent a percentage-based preferred width, after the wrapped
 * style has run. Document column i is Word column i + 1, and columns without a percentage keep
 * whatever width they already had.
 */
using Microsoft.Office.Interop.Word;

namespace ValleVex.Reporting.WordTable.StyleDecorators
{
    public class ColumnWidthStyleDecorator : WordTableStyleDecorator
    {
        public ColumnWidthStyleDecorator(IWordTableStyle tableStyle) : base(tableStyle)
        {}

        public override void StyleTable(DocumentTable documentTable, Table wordTable)
        {
            base.StyleTable(documentTable, wordTable);

            for (var i = 0; i < documentTable.Columns.Count; i++)
            {
                DocumentTableColumn column = documentTable.Columns[i];
                if (column.WidthInPercent.HasValue)
                {
                    wordTable.Columns[i + WordTableOffset].PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPercent;
                    wordTable.Columns[i + WordTableOffset].PreferredWidth = (float)column.WidthInPercent.Value;
                }
            }
        }
    }
}
