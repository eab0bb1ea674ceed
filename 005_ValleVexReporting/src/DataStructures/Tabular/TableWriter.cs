/*
 * Turns a Table into text or an Excel workbook. Text output comes from the table's own ToString or
 * ToFormattedString and is written through IFileGateway, whose boolean result is passed back.
 * Excel output copies each row's ToExcelValue results into a headerless DataTable and registers a
 * number-format post-processor for each cell-type segment. It then hands the result to
 * IExcelWriter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using ValleVex.Io;
using ValleVex.Reporting.DataStructures.Tabular.Cells;
using ValleVex.Reporting.OfficeInterop;
using ValleVex.Utils;

namespace ValleVex.Reporting.DataStructures.Tabular
{
    public class TableWriter : ITableWriter
    {
        private readonly IFileGateway _fileGateway;
        private readonly IExcelWriter _excelWriter;
        /// <summary>
        /// Per-call state for WriteExcelFile, overwritten on every call. One instance should
        /// therefore run only one Excel write at a time.
        /// </summary>
        private Table _table;
        private DataTable _dataTable;


        public TableWriter(IFileGateway fileGateway, IExcelWriter excelWriter)
        {
            _fileGateway = fileGateway;
            _excelWriter = excelWriter;
        }

        public bool WriteTabSeparatedFile(string filePath, Table table)
        {
            var text = WriteTabSeparatedString(table);
            return _fileGateway.TryWriteText(filePath, text);
        }

        public bool WriteCommaSeparatedFile(string filePath, Table table)
        {
            // The default encoding is UTF-8 without a byte order mark.
            return WriteCommaSeparatedFile(filePath, table, new Utf8EncodingWithoutByteOrderMark());
        }

        public bool WriteCommaSeparatedFile(string filePath, Table table, Encoding encoding)
        {
            var text = WriteSeparatedString(table);
            return _fileGateway.TryWriteText(filePath, text, encoding);
        }

        public bool WriteExcelFile(string filePath, Table table, bool showDocumentWhenWritten = false)
        {
            _table = table;
            _dataTable = new DataTable();
            // Order matters: DataTable rows need their columns first, and the format
            // post-processors are registered before Write runs. writeHeaders is passed as false
            // because the columns carry only placeholder names.
            CreateColumns();
            CreateRows();
            ApplyCellFormat();
            return _excelWriter.Write(_dataTable, filePath, showDocumentWhenWritten, false);
        }

        private void ApplyCellFormat()
        {
            foreach (var cellRange in _table.GetCellTypeSegments())
            {
                // Each segment takes its format from its top-left cell. The format is null for
                // cell types without an override, and each lambda captures its own iteration's
                // value.
                var excelNumberFormat = _table[cellRange.StartRowIndex, cellRange.StartColumnIndex].ExcelNumberFormat;
                _excelWriter.AddPostProcessorForRange(
                    r => r.NumberFormat = excelNumberFormat,
                    cellRange.StartRowIndex,
                    cellRange.StartColumnIndex,
                    cellRange.EndRowIndex,
                    cellRange.EndColumnIndex);
            }
        }

        private void CreateRows()
        {
            foreach (var row in _table.Rows)
            {
                var values = ExtractExcelValues(row);
                // A row with more cells than ColumnCount makes DataTable.Rows.Add throw. Shorter
                // rows leave the remaining columns empty.
                _dataTable.Rows.Add(values.ToArray());
            }
        }

        private void CreateColumns()
        {
            for (int i = 0; i < _table.ColumnCount; i++)
            {
                // An empty name lets DataTable generate Column1, Column2 and so on, which keeps
                // the names unique.
                _dataTable.Columns.Add("");
            }
        }

        private IEnumerable<object> ExtractExcelValues(Row row)
        {
            return row.Cells.Select(x => x.ToExcelValue());
        }

        public virtual string WriteTabSeparatedString(Table table)
        {
            return table.ToString();
        }

        public string WriteSeparatedString(Table table)
        {
            var separator = ",";
            return table.ToFormattedString(separator);
        }
    }
}
