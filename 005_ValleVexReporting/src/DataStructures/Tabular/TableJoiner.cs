namespace ValleVex.Reporting.DataStructures.Tabular
{
    using System.Collections.Generic;

    using Cells;

    /// <summary>
    /// For putting tables under each other
    /// </summary>
    public class TableJoiner : ITableJoiner
    {
        /// <summary>
        /// Joins the rows in the first table with the rows in the second table using the given separation strategy.
        /// </summary>
        /// <param name="firstTable">The first table to append.</param>
        /// <param name="secondTable">The second table to append.</param>
        /// <param name="joinSeparator">The joining strategy to use between the tables.</param>
        /// <returns>A new Table containing the row joined tables.</returns>
        public Table Join(Table firstTable, Table secondTable, JoinSeparator joinSeparator)
        {
            var resultTable = new Table();
            AppendTable(firstTable, resultTable);

            // A blank row is added only when both tables have rows, so an empty side never leaves
            // a stray separator.
            var addBlankRow = firstTable.Rows.Count > 0 && secondTable.Rows.Count > 0;

            // The non-short-circuit & is used, but both operands are plain bools, so the result
            // matches &&.
            if (joinSeparator == JoinSeparator.BlankRow & addBlankRow)
            {
                AddBlankRow(resultTable);
            }
            AppendTable(secondTable, resultTable);

            return resultTable;
        }

        void AddBlankRow(Table table)
        {
            // The blank row has no cells; reading from it returns null-value cells through the
            // Table indexer.
            table.AddRow(new List<Cell>());
        }

        private static void AppendTable(Table tableToAppend, Table table)
        {
            foreach (Row row in tableToAppend.Rows)
            {
                // The cell objects are shared with the source tables, not copied.
                table.AddRow(row.Cells);
            }
        }
    }
}
