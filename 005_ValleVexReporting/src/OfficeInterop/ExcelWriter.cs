/*
 * Exports a DataTable to an Excel workbook through COM automation, splitting the rows across
 * worksheets of at most 16383 data rows each. Write stores the table and options in fields. A
 * fixed sequence then creates the Excel instance and a one-sheet workbook and fills each worksheet
 * in turn: optional header row, values, registered range actions, the per-cell callback and hidden
 * columns. It then selects the first sheet, saves and, unless the document is to stay visible,
 * closes Excel. Caller row indexes are zero-based table rows, and GetRange maps them to one-based
 * cells below the header. Failures are logged and returned as false after a best-effort close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using ValleVex.Logging;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace ValleVex.Reporting.OfficeInterop
{
    /// <summary>
    /// Holds the COM objects of one write in fields, so an instance serves one Write call at a
    /// time; range actions and the cell callback registered beforehand apply to each later write.
    /// </summary>
    public class ExcelWriter : IExcelWriter
    {
        private readonly ILogger _logger;
        /// <summary>
        /// Filled by AddPostProcessorForRange in zero-based table row coordinates; this class never
        /// removes entries, so they apply to every later Write call as well.
        /// </summary>
        private readonly IList<PostProcessorRange> _postProcessorRanges = new List<PostProcessorRange>();

        private CellProcessor _cellProcessor;
        /// <summary>
        /// The workbook, its Workbooks collection and the application are reset and recreated for
        /// each write; CloseAfterFailure and CleanUp release whichever of them were created.
        /// </summary>
        private Workbook _workbook;
        private Workbooks _workBooks;
        private bool _writeHeaders;
        private DataTable _table;
        private bool _showDocumentWhenWritten;
        private Application _excelApplication;
        public const int MaxRowCountPerWorksheet = 16384;
        /// <summary>
        /// Data rows placed on one worksheet; a table with 40000 rows fills sheets of 16383, 16383
        /// and 7234 rows.
        /// </summary>
        public const int MaxDataRowCountPerWorksheet = 16383;
        

        public ExcelWriter(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Set-only; when left null, ApplyCellProcessor skips the per-cell pass.
        /// </summary>
        public CellProcessor CellAfterProcessor
        {
            set
            {
                _cellProcessor = value;
            }
        }

        /// <summary>
        /// Row indexes are zero-based table rows and may span several worksheets; column indexes
        /// are zero-based and used unchanged on every sheet the rows touch. The action runs after
        /// the values are written.
        /// </summary>
        public void AddPostProcessorForRange(Action<Range> action, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex)
        {
            _postProcessorRanges.Add(new PostProcessorRange(action, startRowIndex, startColumnIndex, endRowIndex, endColumnIndex));
        }

        /// <summary>
        /// Zero-based table column indexes hidden on every worksheet; null hides nothing.
        /// </summary>
        public IEnumerable<int> HiddenColumns { get; set; }

        /// <summary>
        /// Returns false instead of throwing: any exception from the write, including one rethrown
        /// after closing Excel, is logged with the path. writeHeaders true puts column names in row
        /// 1 and shifts data down by one row.
        /// </summary>
        public bool Write(DataTable table, string filePath, bool showDocumentWhenWritten, bool writeHeaders = true)
        {
            _showDocumentWhenWritten = showDocumentWhenWritten;
            _table = table;
            _writeHeaders = writeHeaders;
            try
            {
                WriteWithoutErrorHandling(filePath);
                return true;
            }
            catch (Exception e)
            {
                _logger.Error("Failed to write Excel document to path: " + filePath, e);
                return false;
            }
        }

        private void WriteWithoutErrorHandling(string filePath)
        {
            // Captured so the finally block restores the caller's culture whether the write
            // succeeds or fails.
            var originalCulture = Thread.CurrentThread.CurrentCulture;

            try
            {
                // Every Excel call of this write runs under the en-US culture, whatever culture
                // the caller's thread had.
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                // Cleared first so that, if creation fails part way, CloseAfterFailure and CleanUp
                // see only objects from this run.
                _workbook = null;
                _workBooks = null;
                _excelApplication = null;
                CreateApplication();
                CreateWorkbook();
                WriteDataTableToWorksheet();
                SelectFirstWorksheet();
                // Saving comes after selecting the first sheet, so the file opens on it.
                SaveWorkbook(filePath);
                // When the document is to be shown, Excel stays open and visible with the
                // workbook; only the COM references are released.
                if (!_showDocumentWhenWritten)
                {
                    CloseApplication();
                }
                CleanUp();
            }
            catch
            {
                // Closes and releases what was created, then rethrows so Write can log and return
                // false.
                CloseAfterFailure();
                throw;
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = originalCulture;
            }
        }

        /// <summary>
        /// Closes the workbook without saving and quits Excel; errors here are swallowed so the
        /// original exception is the one rethrown. A null reference passed to Release throws inside
        /// it and is swallowed there.
        /// </summary>
        private void CloseAfterFailure()
        {
            try
            {
                if (_workbook != null)
                {
                    _workbook.Close(false, Type.Missing, Type.Missing);
                }
                if (_excelApplication != null)
                {
                    _excelApplication.Quit();
                }
            }
            catch
            {
                // Closing after a failure is best effort
            }
            Release(_workbook);
            CleanUp();
        }

        private void CreateApplication()
        {
            _excelApplication = new Application();
            // With alerts off, Excel raises no prompts that would block an automated run, such as
            // the question on replacing an existing file in SaveAs.
            _excelApplication.DisplayAlerts = false;
            _excelApplication.Visible = _showDocumentWhenWritten;
        }

        private void CreateWorkbook()
        {
            _workBooks = _excelApplication.Workbooks;
            // xlWBATWorksheet creates a workbook with a single worksheet, and GetWorksheet adds
            // more as needed. The Workbooks collection is kept so CleanUp can release it.
            _workbook = _workBooks.Add(XlWBATemplate.xlWBATWorksheet);
        }

        private void SelectFirstWorksheet()
        {
            // GetWorksheet takes a zero-based index, so 0 is the first sheet.
            GetWorksheet(0).Select(true);
        }

        private void CloseApplication()
        {
            // Called after SaveWorkbook, so the data is already on disk when the workbook closes.
            _workbook.Close(Type.Missing, Type.Missing, Type.Missing);
            _excelApplication.Quit();
        }

        /// <summary>
        /// Each pass handles one worksheet and advances currentRow by a full sheet. An empty table
        /// runs no pass, so the saved workbook has a single blank sheet without headers.
        /// </summary>
        private void WriteDataTableToWorksheet() 
        {
            var rowCount = _table.Rows.Count;
            var currentRow = 0;
            var worksheetIndex = 0;

            for (/**/; currentRow < rowCount; ++worksheetIndex)
            {
                var worksheet = GetWorksheet(worksheetIndex);

                if (_writeHeaders)
                {
                    WriteColumnHeaders(worksheet);
                } 
                WriteTableData(worksheet, currentRow);
                // Range actions run before the per-cell callback and before hiding columns, so the
                // callback sees cells already changed by them.
                ApplyNumberFormatting(worksheet);
                ApplyCellProcessor(worksheet);
                HideColumns(worksheet);
                currentRow += MaxDataRowCountPerWorksheet ;
            }
        }

        /// <summary>
        /// Copies the sheet's share of rows into a two-dimensional array and assigns it with one
        /// Range.Value call rather than one COM call per cell. startRow is the table row shown in
        /// the sheet's first data row.
        /// </summary>
        private void WriteTableData(Worksheet worksheet, int startRow)
        {
            // Derived from the worksheet's position, which matches startRow because sheet n
            // (zero-based) starts at table row n * 16383.
            var totalRowCount = GetRowCountToWrite(worksheet);
            var columnCount = _table.Columns.Count;
     
            var range = GetRange(worksheet, 0, 0, totalRowCount - 1, columnCount - 1);
            var cells = new object[totalRowCount, columnCount];

            for (var row = 0; row < totalRowCount; ++row)
            {
                for (var column = 0; column < columnCount; ++column)
                {
                    cells[row, column] = _table.Rows[startRow + row][column];
                }
            }
            range.Value = cells;

            // A full sheet gets the continuation text in column A of the row after its last data
            // row.
            if (totalRowCount == MaxDataRowCountPerWorksheet)
            {
                GetRange(worksheet, MaxDataRowCountPerWorksheet, 0, MaxDataRowCountPerWorksheet, 0).Value = Properties.Resources.DATA_CONTINUES_ON_THE_NEXT_WORKSHEET;
            }
        }

        /// <summary>
        /// Worksheet.Index is one-based: for the second sheet of a 20000-row table the first row is
        /// 16383 and the count is Math.Min(3617, 16383) = 3617.
        /// </summary>
        private int GetRowCountToWrite(Worksheet worksheet)
        {
            var firstRowWithoutIndex = ((worksheet.Index - 1) * MaxDataRowCountPerWorksheet);
            return Math.Min(_table.Rows.Count - firstRowWithoutIndex, MaxDataRowCountPerWorksheet);
        }

        /// <summary>
        /// Adds worksheets after the last one until the zero-based index exists, then converts it
        /// to the one-based Worksheets index.
        /// </summary>
        private Worksheet GetWorksheet(int index)
        {
            while (index >= _workbook.Worksheets.Count)
            {
                var lastWorksheet = (Worksheet)_workbook.Worksheets.get_Item(_workbook.Worksheets.Count);
                _workbook.Worksheets.Add(Type.Missing, lastWorksheet, Type.Missing, Type.Missing);
            }
            return (Worksheet)_workbook.Worksheets.get_Item(index + 1);
        }

        /// <summary>
        /// Takes zero-based data coordinates and returns the one-based cell block, one row lower
        /// when headers are written; with headers, (0, 0) to (2, 1) maps to A2:B4.
        /// </summary>
        private Range GetRange(Worksheet worksheet, int startRowIndex, int startColumnIndex, int endRowIndex,
                               int endColumnIndex)
        {
            var columnHeaderOffset = _writeHeaders ? 1 : 0;
            return worksheet.get_Range(worksheet.Cells[startRowIndex + 1 + columnHeaderOffset, startColumnIndex + 1],
                                       worksheet.Cells[endRowIndex + 1 + columnHeaderOffset, endColumnIndex + 1]);
        }

        private void HideColumns(Worksheet worksheet)
        {
            if (HiddenColumns == null)
            {
                return;
            }

            // Any cell of a column reaches its EntireColumn; indexes are zero-based and the same
            // columns are hidden on each sheet.
            foreach (var columnIndex in HiddenColumns)
            {
                ((Range)worksheet.Cells[2, columnIndex + 1]).EntireColumn.Hidden = true;
            }
        }

        /// <summary>
        /// Runs every registered range action on the part of its rows that falls on this sheet,
        /// converted to sheet-relative rows. For the second sheet the window is table rows 16383 to
        /// 32765, so a range of rows 16000 to 20000 becomes sheet rows 0 to 3617.
        /// </summary>
        private void ApplyNumberFormatting(Worksheet worksheet)
        {
            var workSheetIndex = worksheet.Index - 1;
            var minRowIndexForWorksheet = workSheetIndex * MaxDataRowCountPerWorksheet;
            var maxRowIndexForWorksheet = (workSheetIndex + 1) * MaxDataRowCountPerWorksheet - 1;
            
            // A range qualifies when its start or end lies in the window or when it covers the
            // whole window.
            foreach (var postProcessorRange in _postProcessorRanges.Where(x => (x.StartRowIndex >= minRowIndexForWorksheet && x.StartRowIndex <= maxRowIndexForWorksheet) || 
                                                                              (x.EndRowIndex >= minRowIndexForWorksheet && x.EndRowIndex <= maxRowIndexForWorksheet) ||
                                                                              (x.StartRowIndex <= minRowIndexForWorksheet && x.EndRowIndex >= maxRowIndexForWorksheet)))
            {
                var startRowIndex = Math.Max(minRowIndexForWorksheet, postProcessorRange.StartRowIndex) - minRowIndexForWorksheet;
                var endRowIndex = Math.Min(maxRowIndexForWorksheet, postProcessorRange.EndRowIndex) - minRowIndexForWorksheet;

                    var range = GetRange(worksheet, startRowIndex, postProcessorRange.StartColumnIndex,
                                         endRowIndex, postProcessorRange.EndColumnIndex);

                    postProcessorRange.Apply(range);
            }
        }

        /// <summary>
        /// Calls the callback once per data cell of this sheet with a sheet-relative zero-based
        /// row, so numbering restarts at 0 on each sheet. The header row is not passed, and each
        /// cell is a separate COM call.
        /// </summary>
        private void ApplyCellProcessor(Worksheet worksheet)
        {
            var totalRowCount = GetRowCountToWrite(worksheet);
            var columnCount = _table.Columns.Count;

            if (_cellProcessor == null)
            {
                return;
            }

            for (var row = 0; row < totalRowCount; ++row)
            {
                for (var column = 0; column < columnCount; ++column)
                {
                    var columnHeaderOffset = _writeHeaders ? 1 : 0;
                    var cell = (Range)worksheet.Cells[row + 1 + columnHeaderOffset, column + 1];
                    _cellProcessor.Invoke(row, column, cell);
                }
            }
        }

        /// <summary>
        /// Writes the DataTable column names into row 1 of every sheet, so each sheet carries its
        /// own header.
        /// </summary>
        private void WriteColumnHeaders(Worksheet worksheet)
        {
            for (var column = 0; column < _table.Columns.Count; ++column)
            {
                ((Range)worksheet.Cells[1, column + 1]).FormulaR1C1 = _table.Columns[column].ColumnName;
            }
        }

        private void SaveWorkbook(string filePath)
        {
            // xlExcel7 is passed as the file format; backup creation and the read-only
            // recommendation are off, and the access mode is left unchanged.
            _workbook.SaveAs(filePath, XlFileFormat.xlExcel7, Type.Missing, Type.Missing, false, false,
                             XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                             Type.Missing);
        }

        /// <summary>
        /// Releases the Workbooks collection and the Application wrappers; Release swallows
        /// failures, including those for null references.
        /// </summary>
        private void CleanUp()
        {
            Release(_workBooks);
            Release(_excelApplication);
        }

        /// <summary>
        /// ReleaseComObject decrements the runtime callable wrapper's reference count; exceptions
        /// are swallowed so cleanup carries on.
        /// </summary>
        private void Release(object resource)
        {
            try
            {
                Marshal.ReleaseComObject(resource);
            }
            catch
            {
                // Release failed 
            }
            finally
            {
                resource = null;
            }
        }

        /// <summary>
        /// Pairs a caller's action with inclusive table-row and column bounds;
        /// ApplyNumberFormatting clips the rows to each worksheet before Apply runs the action.
        /// </summary>
        private class PostProcessorRange
        {
            public PostProcessorRange(Action<Range> postProcessor, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex)
            {
                PostProcessor = postProcessor;
                StartRowIndex = startRowIndex;
                StartColumnIndex = startColumnIndex;
                EndRowIndex = endRowIndex;
                EndColumnIndex = endColumnIndex;
            }

            private Action<Range> PostProcessor { get; }

            public int StartRowIndex { get; }

            public int StartColumnIndex { get; }

            public int EndRowIndex { get; }

            public int EndColumnIndex { get; }

            public override string ToString()
            {
                return $"({StartRowIndex}, {StartColumnIndex}) - ({EndRowIndex}, {EndColumnIndex})";
            }

            public void Apply(Range range)
            {
                PostProcessor.Invoke(range);
            }
        }

        /// <summary>
        /// rowNo is the zero-based data row within the current worksheet, not within the table;
        /// colNo is the zero-based column.
        /// </summary>
        public delegate void CellProcessor(int rowNo, int colNo, Range cell);
    }
}
