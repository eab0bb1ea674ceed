/*
 * Builds a Table from a DataTable or from text split by a given separator.
 */
using System.Data;

namespace ValleVex.Reporting.DataStructures.Tabular
{
    public interface ITableReader
    {
        Table ReadDataTable(DataTable dataTable);
        Table ReadSeparatedString(string contents, string separator);
    }
}
