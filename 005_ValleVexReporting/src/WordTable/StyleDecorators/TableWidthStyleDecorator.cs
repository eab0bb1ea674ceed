/*
 * Switches the whole table to a percentage preferred width when the document table has
 * WidthInPercent, after the wrapped style has run; otherwise the existing width is kept.
 */
using Microsoft.Office.Interop.Word;

namespace ValleVex.Reporting.WordTable.StyleDecorators
{
    public class TableWidthStyleDecorator : WordTableStyleDecorator
    {
        public TableWidthStyleDecorator(IWordTableStyle tableStyle) : base(tableStyle)
        {}

        public override void StyleTable(DocumentTable documentTable, Table wordTable)
        {
            base.StyleTable(documentTable, wordTable);

            if (documentTable.WidthInPercent.HasValue)
            {
                wordTable.PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPercent;
                wordTable.PreferredWidth = (float)documentTable.WidthInPercent.Value;
            }
        }
    }
}
