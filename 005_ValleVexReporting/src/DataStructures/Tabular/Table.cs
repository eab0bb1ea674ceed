/*
 * Holds rows that may differ in length and offers row adding, cell lookup by row and column, text
 * rendering, and detection of runs of same-typed cells in each column. Reading past the end of a
 * short row yields a fresh Cell holding null, so ColumnCount (the longest row) can bound every
 * column scan. Range post-processors are only collected here, as actions with coordinates, and run
 * when something calls Apply with an IRange.
 */
namespace ValleVex.Reporting.DataStructures.Tabular
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ValleVex.Extensions;

    using Cells;

    public class Table
    {
        private readonly List<PostProcessor> _postProcessors = new List<PostProcessor>();

        public Table()
        {
            Rows = new List<Row>();
        }

        public string Title { get; set; }

        public IList<Row> Rows { get; }

        public virtual int ColumnCount
        {
            get
            {
                if (Rows.IsEmpty())
                {
                    return 0;
                }
                // The width is the longest row, so rows of 2, 5 and 3 cells give 5.
                return Rows.Max(x => x.Length);
            }
        }

        /// <summary>
        /// Returns, column by column from left to right, the row ranges in which consecutive cells
        /// share a runtime type; an empty table gives an empty list.
        /// </summary>
        public IEnumerable<CellRange> GetCellTypeSegments()
        {
            var segments = new List<CellRange>();

            if (Rows.IsEmpty())
            {
                return segments;
            }

            int columns = ColumnCount;

            for (int columnIndex = 0; columnIndex < columns; columnIndex++)
            {
                IEnumerable<CellRange> columnSegment = FindCellTypeSegmentsForColumn(columnIndex);
                segments.AddRange(columnSegment);
            }

            return segments;
        }

        /// <summary>
        /// Deferred iterator that reads row 0 first, so it needs at least one row, which the caller
        /// checks. Example for types StringCell, StringCell, Cell, Cell in column 1: the change at
        /// row 2 yields (0,1)-(1,1), and the final yield adds (2,1)-(3,1).
        /// </summary>
        IEnumerable<CellRange> FindCellTypeSegmentsForColumn(int columnIndex)
        {
            Type beforeSegmentType = this[0, columnIndex].GetType();
            int startRowIndex = 0;

            for (int rowIndex = 0; rowIndex < Rows.Count; rowIndex++)
            {
                Type currentType = this[rowIndex, columnIndex].GetType();
                // Types are compared exactly, so a subclass of Cell starts a new segment even when
                // it sits next to its base type.
                if (currentType != beforeSegmentType)
                {
                    yield return new CellRange(startRowIndex, columnIndex, rowIndex - 1, columnIndex);
                    beforeSegmentType = currentType;
                    startRowIndex = rowIndex;
                }
            }

            // Closes the last open run, so each column yields at least one range, and that range
            // ends at the last row.
            yield return new CellRange(startRowIndex, columnIndex, Rows.Count - 1, columnIndex);
        }

        /// <summary>
        /// Add a new row
        /// </summary>
        /// <param name="values">All string values of the new row</param>
        public void AddRow(params string[] values)
        {
            var row = new Row(values);
            Rows.Add(row);
        }

        /// <summary>
        /// Add a new row
        /// </summary>
        /// <param name="values">All string values of the new row</param>
        public void AddRow(IEnumerable<string> values)
        {
            // ToArray lets this reuse the params overload, which wraps each string in a StringCell
            // through CellList.
            AddRow(values.ToArray());
        }

        /// <summary>
        /// Add row
        /// </summary>
        /// <param name="cells">List of cells</param>
        public void AddRow(params Cell[] cells)
        {
            // The cast selects the IEnumerable<Cell> overload; without it the call would resolve
            // back to this params overload.
            AddRow((IEnumerable<Cell>)cells);
        }

        /// <summary>
        /// Add row
        /// </summary>
        /// <param name="cells">Enumerable of cells</param>
        public void AddRow(IEnumerable<Cell> cells)
        {
            var row = new Row(cells);
            Rows.Add(row);
        }

        /// <summary>
        /// Get the cell value by index
        /// </summary>
        /// <param name="rowIndex">The index of the row</param>
        /// <param name="columnIndex">The index of the column</param>
        public Cell this[int rowIndex, int columnIndex]
        {
            // NOTE: Some of the rows does not have the entries in all columns. 
            // If so the cells are null and we need to handle this separately.
            get
            {
                // Only the column is checked; a row index outside Rows still throws from the list.
                if (columnIndex >= Rows[rowIndex].Length)
                {
                    // A new null cell is made on each call, so padding cells are not shared; they
                    // have the base Cell type and so form their own type segments.
                    return new Cell(null);
                }

                return Rows[rowIndex][columnIndex];
            }
        }

        public override string ToString()
        {
            return ToFormattedString("\t");
        }

        public string ToFormattedString(string columnSeparator)
        {
            IEnumerable<string> rowStrings = Rows.Select(x => x.ToFormattedString(columnSeparator));
            return string.Join(Environment.NewLine, rowStrings);
        }

        public IEnumerable<PostProcessor> PostProcessors => _postProcessors;

        public void AddRangePostProcessor(Action<IRange> processor, int startRow, int startColumn, int endRow, int endColumn)
        {
            // Post-processors are stored in insertion order, and their coordinates are not checked
            // against the table size.
            _postProcessors.Add(new PostProcessor(processor, startRow, startColumn, endRow, endColumn));
        }

        public class PostProcessor
        {
            private readonly Action<IRange> _processorAction;

            public PostProcessor(Action<IRange> processorAction, int startRow, int startColumn, int endRow, int endColumn)
            {
                EndColumn = endColumn;
                EndRow = endRow;
                StartColumn = startColumn;
                StartRow = startRow;

                _processorAction = processorAction;
            }

            public int StartRow { get; private set; }
            public int StartColumn { get; private set; }

            public int EndRow { get; private set; }
            public int EndColumn { get; private set; }

            public void Apply(IRange range)
            {
                _processorAction.Invoke(range);
            }
        }
    }
}
