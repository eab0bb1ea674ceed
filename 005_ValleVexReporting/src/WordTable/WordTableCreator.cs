/*
 * Writes a document table as text and lets Word convert the selection into a table, then applies
 * the injected style. When the first row is a header and a title exists, the title goes above the
 * table as a 16 pt bold line. Otherwise the title is prepended as the first text line, so it
 * becomes Word row 1, which TableTitleHeaderStyleDecorator can later merge.
 */
using System.Text;
using ValleVex.Reporting.OfficeInterop;
using Microsoft.Office.Interop.Word;

namespace ValleVex.Reporting.WordTable
{
    public class WordTableCreator
    {
        private readonly IWordDocumentGenerator _wordGenerator;
        private readonly IWordTableStyle _tableStyle;
        private FontClass _headingFont;

        public WordTableCreator(IWordDocumentGenerator wordGenerator, IWordTableStyle tableStyle)
        {
            _wordGenerator = wordGenerator;
            _tableStyle = tableStyle;
        }

        public void InitializeResources()
        {
            // _headingFont is set only here, with no lazy initialisation; WordDocumentWriterBase
            // calls this before any table is written.
            _headingFont = new FontClass { Name = "Arial", Size = 16, Color = WdColor.wdColorBlack, Bold = 1};
        }

        public void AddWordTable(DocumentTable table)
        {
            if (table.IsFirstRowHeader && string.IsNullOrEmpty(table.Title) == false)
            {
                _wordGenerator.InsertTextLine(table.Title, _headingFont);
                _wordGenerator.AddEmptySpace(0.2);
            }

            var insertString = new StringBuilder();
            if (!table.IsFirstRowHeader)
            {
                // A null or empty title still appends a line break, keeping the title line in
                // place.
                insertString.AppendLine(table.Title);
            }
            insertString.Append(table);

            _wordGenerator.InsertTextAfter(insertString.ToString());

            Table wordTable = _wordGenerator.ConvertSelectionToTable(100);

            _tableStyle.StyleTable(table, wordTable);
        }
    }
}
