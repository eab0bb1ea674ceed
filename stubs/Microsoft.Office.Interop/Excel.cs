// Stand-in for Microsoft Excel driven through COM (Microsoft.Office.Interop.Excel), which cannot be had here:
// it keeps the sheets and cell values the code writes, and SaveAs writes them to the named file as plain text.
using System.Globalization;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate
    {
        xlWBATWorksheet = -4167
    }

    public enum XlFileFormat
    {
        xlExcel7 = 39
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }

    public class Application
    {
        public bool DisplayAlerts { get; set; }
        public bool Visible { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>
        /// Quit does nothing here, while Excel would end its process.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        private readonly List<Workbook> _workbooks = new List<Workbook>();

        /// <summary>
        /// xlWBATWorksheet gives a workbook with one empty worksheet.
        /// </summary>
        public Workbook Add(object template)
        {
            // The template argument is ignored: any value, including a template file path that
            // Excel would open, gives one empty sheet.
            var workbook = new Workbook();
            workbook.Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            _workbooks.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        public Sheets Worksheets { get; } = new Sheets();

        public void Close(object saveChanges, object fileName, object routeWorkbook)
        {
        }

        /// <summary>
        /// Writes every sheet as lines of tab-separated cell values; a cell with a number format
        /// shows it in brackets after its value.
        /// </summary>
        public void SaveAs(object fileName, object fileFormat, object password, object writeResPassword,
                           object readOnlyRecommended, object createBackup, XlSaveAsAccessMode accessMode,
                           object conflictResolution, object addToMru, object textCodepage, object textVisualLayout,
                           object local)
        {
            // fileFormat and every other save option are ignored, so the file is always plain text
            // rather than the Excel format asked for.
            var text = new StringBuilder();
            foreach (var sheet in Worksheets.Items)
            {
                text.AppendLine("== Sheet" + sheet.Index + " ==");
                sheet.Write(text);
            }
            File.WriteAllText((string)fileName, text.ToString());
        }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> Items = new List<Worksheet>();

        public int Count => Items.Count;

        /// <summary>
        /// The index is 1-based, as in Excel.
        /// </summary>
        public object get_Item(object index)
        {
            return Items[(int)index - 1];
        }

        /// <summary>
        /// Adds one sheet after the given one, before the given one, or else in front.
        /// </summary>
        public object Add(object before, object after, object count, object type)
        {
            var worksheet = new Worksheet(this);
            // count is ignored and exactly one sheet is added. With neither before nor after, the
            // sheet goes in front, whereas Excel puts it before the active sheet.
            var index = after is Worksheet afterSheet ? Items.IndexOf(afterSheet) + 1
                : before is Worksheet beforeSheet ? Items.IndexOf(beforeSheet) : 0;
            Items.Insert(index, worksheet);
            return worksheet;
        }
    }

    public class Worksheet
    {
        private readonly Sheets _sheets;
        internal readonly Dictionary<(int Row, int Column), object> Values = new Dictionary<(int, int), object>();
        internal readonly Dictionary<(int Row, int Column), object> NumberFormats = new Dictionary<(int, int), object>();
        internal readonly SortedSet<int> HiddenColumns = new SortedSet<int>();

        internal Worksheet(Sheets sheets)
        {
            _sheets = sheets;
            Cells = new Range(this, 1, 1, RowLimit, ColumnLimit);
        }

        internal const int RowLimit = 1048576;
        internal const int ColumnLimit = 16384;

        public int Index => _sheets.Items.IndexOf(this) + 1;

        public Range Cells { get; }

        public bool Selected { get; private set; }

        public Range get_Range(object cell1, object cell2)
        {
            // Only Range objects are accepted; an address string such as "A1", which Excel takes,
            // fails this cast.
            var first = (Range)cell1;
            var last = (Range)cell2;
            return new Range(this, first.FirstRow, first.FirstColumn, last.LastRow, last.LastColumn);
        }

        public void Select(object replace)
        {
            foreach (var sheet in _sheets.Items)
            {
                sheet.Selected = sheet == this || (replace is bool b && !b && sheet.Selected);
            }
        }

        internal void Write(StringBuilder text)
        {
            var cells = Values.Keys.Concat(NumberFormats.Keys).ToList();
            var rowCount = cells.Count == 0 ? 0 : cells.Max(x => x.Row);
            var columnCount = cells.Count == 0 ? 0 : cells.Max(x => x.Column);
            for (var row = 1; row <= rowCount; row++)
            {
                var line = Enumerable.Range(1, columnCount).Select(column => CellText(row, column));
                text.AppendLine(string.Join("\t", line).TrimEnd('\t'));
            }
            if (HiddenColumns.Count > 0)
            {
                text.AppendLine("hidden columns: " + string.Join(", ", HiddenColumns));
            }
        }

        private string CellText(int row, int column)
        {
            Values.TryGetValue((row, column), out var value);
            var text = Convert.ToString(value, CultureInfo.InvariantCulture);
            return NumberFormats.TryGetValue((row, column), out var format) && format != null
                ? text + " [" + format + "]"
                : text;
        }
    }

    /// <summary>
    /// A block of cells on one sheet; rows and columns are 1-based, as in Excel.
    /// </summary>
    public class Range
    {
        private readonly Worksheet _sheet;

        internal Range(Worksheet sheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            _sheet = sheet;
            FirstRow = firstRow;
            FirstColumn = firstColumn;
            LastRow = lastRow;
            LastColumn = lastColumn;
        }

        internal int FirstRow { get; }
        internal int FirstColumn { get; }
        internal int LastRow { get; }
        internal int LastColumn { get; }

        /// <summary>
        /// The cell at the given position, counted from this range's top left cell.
        /// </summary>
        public object this[object row, object column]
        {
            get
            {
                var r = FirstRow + (int)row - 1;
                var c = FirstColumn + (int)column - 1;
                return new Range(_sheet, r, c, r, c);
            }
        }

        public Range EntireColumn => new Range(_sheet, 1, FirstColumn, Worksheet.RowLimit, LastColumn);

        public bool Hidden
        {
            set
            {
                for (var column = FirstColumn; column <= LastColumn; column++)
                {
                    if (value) _sheet.HiddenColumns.Add(column);
                    else _sheet.HiddenColumns.Remove(column);
                }
            }
        }

        /// <summary>
        /// A two-dimensional array fills the range cell by cell (0-based array indexes); any other
        /// value goes into every cell of the range.
        /// </summary>
        public object Value
        {
            get
            {
                var values = new object[LastRow - FirstRow + 1, LastColumn - FirstColumn + 1];
                ForEachCell((r, c) => _sheet.Values.TryGetValue((r, c), out values[r - FirstRow, c - FirstColumn]));
                // Several cells come back as a 0-based array here, while Excel returns a 1-based
                // one.
                return values.Length == 1 ? values[0, 0] : values;
            }
            set
            {
                var array = value as object[,];
                ForEachCell((r, c) => _sheet.Values[(r, c)] = array != null ? array[r - FirstRow, c - FirstColumn] : value);
            }
        }

        public object FormulaR1C1
        {
            // No formula is evaluated: whatever is set is stored and read back as a plain value.
            get => Value;
            set => Value = value;
        }

        public object NumberFormat
        {
            get
            {
                _sheet.NumberFormats.TryGetValue((FirstRow, FirstColumn), out var format);
                return format;
            }
            set => ForEachCell((r, c) => _sheet.NumberFormats[(r, c)] = value);
        }

        private void ForEachCell(Action<int, int> action)
        {
            for (var r = FirstRow; r <= LastRow; r++)
            {
                for (var c = FirstColumn; c <= LastColumn; c++)
                {
                    action(r, c);
                }
            }
        }
    }
}
