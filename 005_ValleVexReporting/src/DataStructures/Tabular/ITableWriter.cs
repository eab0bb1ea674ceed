/*
 * Writes a Table as tab- or comma-separated text, to a file or a string, or as an Excel file. The
 * file methods return a success flag.
 */
using System.Text;

namespace ValleVex.Reporting.DataStructures.Tabular
{
    public interface ITableWriter
    {
        bool WriteTabSeparatedFile(string filePath, Table table);
        bool WriteCommaSeparatedFile(string filePath, Table table);
        bool WriteCommaSeparatedFile(string filePath, Table table, Encoding encoding);
        bool WriteExcelFile(string filePath, Table table, bool showDocumentWhenWritten = false);
        string WriteTabSeparatedString(Table table);
        string WriteSeparatedString(Table table);
    }
}
