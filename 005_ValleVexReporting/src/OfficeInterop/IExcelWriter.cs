/*
 * Writes a DataTable to an Excel file, with hooks that act on Excel interop Range objects after
 * writing. Headers are written unless writeHeaders is false, which TableWriter passes.
 */
using System;
using System.Data;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace ValleVex.Reporting.OfficeInterop
{
    public interface IExcelWriter
    {
        bool Write(DataTable table, string filePath, bool showDocumentWhenWritten, bool writeHeaders = true);
        ExcelWriter.CellProcessor CellAfterProcessor { set; }
        void AddPostProcessorForRange(Action<Range> action, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex);
    }
}
