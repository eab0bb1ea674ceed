// ReSharper disable once CheckNamespace
namespace ValleVex.Reporting.DataStructures.Tabular
{
    using System.Collections.Generic;

    using Cells;

    /// <summary>
    /// A row of cells in a table.
    /// </summary>
    public class Row : CellList
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="values"></param>
        public Row(params string[] values) : base(values)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cells"></param>
        public Row(IEnumerable<Cell> cells) : base(cells)
        {
        }
    }
}
