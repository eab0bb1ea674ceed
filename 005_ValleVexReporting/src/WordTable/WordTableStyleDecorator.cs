/*
 * Base for the table-style decorators. Each one holds the style it wraps, and by default
 * StyleTable only forwards to it, so overrides that call base first apply the innermost style
 * before the outer ones.
 */
using Microsoft.Office.Interop.Word;

namespace ValleVex.Reporting.WordTable
{
    public abstract class WordTableStyleDecorator : IWordTableStyle
    {
        /// <summary>
        /// Converts zero-based document indexes to Word's 1-based row and column indexes.
        /// </summary>
        protected const int WordTableOffset = 1;
        private readonly IWordTableStyle _tableStyle;
        
        protected WordTableStyleDecorator(IWordTableStyle tableStyle)
        {
            _tableStyle = tableStyle;
        }

        public virtual void StyleTable(DocumentTable documentTable, Table wordTable)
        {
            _tableStyle.StyleTable(documentTable, wordTable);
        }
    }
}
