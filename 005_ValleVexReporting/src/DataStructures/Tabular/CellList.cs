/*
 * Holds an ordered list of cells, built either from strings (each wrapped in a StringCell) or from
 * existing cells, and renders them as text by joining each cell's ToString with a separator, tab
 * by default.
 */
namespace ValleVex.Reporting.DataStructures.Tabular
{
    using System.Collections.Generic;
    using System.Linq;

    using Cells;

    public class CellList
    {
        readonly List<Cell> _cells;

        public CellList(params string[] values)
            : this(values.Select(x => new StringCell(x)))
        {
        }

        public CellList(IEnumerable<Cell> cells)
        {
            // ToList takes a snapshot, so later changes to the source sequence do not reach this
            // list.
            _cells = cells.ToList();
        }

        public IList<string> StringValues => _cells.Select(x => x.ToString()).ToList();

        public Cell this[int index] => _cells[index];

        public int Length => _cells.Count;

        public IEnumerable<Cell> Cells => _cells;

        public override string ToString()
        {
            return ToFormattedString("\t");
        }

        public string ToFormattedString(string cellSeparator)
        {
            return string.Join(cellSeparator, StringValues);
        }
    }
}
