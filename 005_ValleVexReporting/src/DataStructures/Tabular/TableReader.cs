// ReSharper disable once CheckNamespace
namespace ValleVex.Reporting.DataStructures.Tabular
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using Cells;

    /// <summary>
    /// Builds Table objects either from delimited text, one row per line, or from the rows of an
    /// ADO.NET DataTable.
    /// </summary>
    public class TableReader : ITableReader
    {
        public Table ReadSeparatedString(string contents, string separator)
        {
            var result = new Table();

            // Null or empty input gives an empty table, not a table with one blank row.
            if (contents.IsNullOrEmpty())
            {
                return result;
            }

            IEnumerable<string> rows = contents.SplitIntoSingleLines();

            foreach (string row in rows)
            {
                // StringSplitOptions.None keeps empty fields, so 'a,,b' split on ',' gives three
                // cells with an empty one in the middle.
                string[] values = row.Split(new[] { separator }, StringSplitOptions.None);
                result.AddRow(values);
            }
            return result;
        }

        public Table ReadDataTable(DataTable dataTable)
        {
            var table = new Table();
            foreach (DataRow rowData in dataTable.Rows)
            {
                IEnumerable<Cell> cellData = rowData.ItemArray.Select(NormalizeNulls).Select(x => new Cell(x));
                table.AddRow(cellData);
            }
            return table;
        }

        object NormalizeNulls(object o)
        {
            // DataTable stores missing values as DBNull.Value; mapping them to null makes them
            // match the null cells that Table returns for short rows.
            return Equals(o, DBNull.Value) ? null : o;
        }
    }
}
