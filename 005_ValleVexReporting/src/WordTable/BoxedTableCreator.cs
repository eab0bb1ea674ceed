/*
 * Builds a boxed Word table: one title row above one Word row per content row. AddBoxedTable
 * creates the table with one extra row, then sets the widths and optional row heights, writes the
 * title and every content cell through the generator's selection, and finally hands the table to
 * the injected style. Fonts are created by InitializeResources, or lazily on first use. A string
 * overload first wraps a single text in a one-column, one-row table.
 */
using System.Drawing;
using System.Linq;
using ValleVex.Reporting.DataStructures.Tabular;
using ValleVex.Reporting.OfficeInterop;
using Microsoft.Office.Interop.Word;
using Cell = ValleVex.Reporting.DataStructures.Tabular.Cells.Cell;
using Row = Microsoft.Office.Interop.Word.Row;
using Table = Microsoft.Office.Interop.Word.Table;

namespace ValleVex.Reporting.WordTable
{
    public class BoxedTableCreator
    {
        /// <summary>
        /// The title occupies Word row 1, so zero-based content row r lands in Word row r + 2.
        /// </summary>
        private const int HeaderRowCount = 1;
        /// <summary>
        /// Word's row and column collections are 1-based.
        /// </summary>
        private const int WordTableStartIndex = 1;
        private readonly IWordDocumentGenerator _wordGenerator;
        private FontClass _headerFont;
        private FontClass _contentFont;

        /// <summary>
        /// Lets AddBoxedTable work without an explicit InitializeResources call; an explicit call
        /// still recreates the fonts.
        /// </summary>
        private bool _hasResourcesBeenInitialized;
        private readonly IWordTableStyle _tableStyle;

        public BoxedTableCreator(IWordDocumentGenerator wordGenerator, IWordTableStyle tableStyle)
        {
            _wordGenerator = wordGenerator;
            _tableStyle = tableStyle;
        }

        public void InitializeResources()
        {
            _headerFont = new FontClass { Name = "Arial", Size = 12, Bold = 1, Color = WdColor.wdColorBlack};
            _contentFont = new FontClass { Name = "Arial", Size = 10, Color = WdColor.wdColorBlack};
            _hasResourcesBeenInitialized = true;
        }

        private void InitializeResourcesIfNeeded()
        {
            if (!_hasResourcesBeenInitialized)
            {
                InitializeResources();
            }
        }

        public Table AddBoxedTable(string title, string content, int? boxHeight)
        {
            // The wrapped table uses a colour scheme whose four colours are never assigned.
            // BoxHeight may be null, in which case the row heights are left to Word.
            var table = new DocumentBoxedTable(new DummyTableColorScheme())
            {
                Title = title,
                BoxHeight = boxHeight,
            };
            table.Columns.Add(new DocumentTableColumn());
            table.Rows.Add(new DataStructures.Tabular.Row(new[] {content}));
            return AddBoxedTable(table);
        }

        public Table AddBoxedTable(DocumentBoxedTable table)
        {
            // The row count includes the title row, so 3 content rows give a 4-row Word table.
            Table wordTable = _wordGenerator.CreateTable(table.Rows.Count + HeaderRowCount, table.Columns.Count);

            InitializeResourcesIfNeeded();

            SetTableWidths(table, wordTable);
            SetTableHeights(table, wordTable);
            CreateHeader(table, wordTable, _headerFont);
            AddContentToTable(table, wordTable, _contentFont);
            _tableStyle.StyleTable(table, wordTable);

            return wordTable;
        }

        private void SetTableWidths(DocumentBoxedTable table, Table wordTable)
        {
            wordTable.PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPoints;
            // The table gets a fixed preferred width of 479 points; columns that carry a
            // percentage then receive a percentage width of their own.
            wordTable.PreferredWidth = 479;

            for (var i = 0; i < table.Columns.Count; i++)
            {
                DocumentTableColumn column = table.Columns[i];
                if (column.WidthInPercent.HasValue)
                {
                    wordTable.Columns[i + WordTableStartIndex].PreferredWidthType = WdPreferredWidthType.wdPreferredWidthPercent;
                    wordTable.Columns[i + WordTableStartIndex].PreferredWidth = (float)column.WidthInPercent.Value;
                }
            }
        }

        private void SetTableHeights(DocumentBoxedTable table, Table wordTable)
        {
            if(!table.BoxHeight.HasValue)
                return;

            // BoxHeight is split evenly over the content rows using integer division, so 100 over
            // 3 rows gives 33 each; the title row keeps its own height.
            var rowHeight = table.BoxHeight.Value / table.Rows.Count;

            // The loop runs row = 1 through Rows.Count and writes Word row row + 1, that is rows 2
            // through Rows.Count + 1.
            for (var row = WordTableStartIndex; row < table.Rows.Count + WordTableStartIndex; row++)
            {
                wordTable.Rows[row + HeaderRowCount].Height = rowHeight;
            }
        }

        private void CreateHeader(DocumentBoxedTable table, Table wordTable, FontClass headerFont)
        {
            Row headerRow = wordTable.Rows[WordTableStartIndex];
            // -1 is Word's true value; it marks the row as a table heading row.
            headerRow.HeadingFormat = -1;

            // Only cell (1, 1) receives the title; in a multi-column table the other title cells
            // stay empty.
            _wordGenerator.SelectCell(wordTable, headerRow.Index, WordTableStartIndex);
            _wordGenerator.SelectionText = table.Title;
            _wordGenerator.SetFont(headerFont);
        }

        private void AddContentToTable(DocumentBoxedTable table, Table wordTable, FontClass contentFont)
        {
            for (var row = WordTableStartIndex; row < table.Rows.Count + WordTableStartIndex; row++)
            {
                for (var col = 0; col < table.Columns.Count; col++)
                {
                    // Document cells are zero-based, so Word row row + 1 and column col + 1 map
                    // back to table[row − 1, col]; for example, table[0, 0] is written to Word
                    // cell (2, 1).
                    Cell tableCell = table[row - WordTableStartIndex, col];

                    _wordGenerator.SelectCell(wordTable, row + HeaderRowCount, col + WordTableStartIndex);
                    _wordGenerator.SelectionText = tableCell.ToString();
                    _wordGenerator.SetFont(contentFont);
                }
            }
        }

        /// <summary>
        /// Satisfies the DocumentBoxedTable constructor for the string overload; its properties
        /// have no setters or initialisers, so all four return default(Color).
        /// </summary>
        private class DummyTableColorScheme : ITableColorScheme
        {
            public Color HeaderRowBackgroundColor { get; }
            public Color HeaderRowTextColor { get; }
            public Color BorderColor { get; }
            public Color AlternatingRowBackgroundColor { get; }
        }
    }
}
