using System.Collections.Generic;
using ValleVex.Reporting.DataStructures.Tabular;

namespace ValleVex.Reporting
{
    /// <summary>
    /// A table written into a report; its Columns say how many cells of each row are written.
    /// </summary>
    public class DocumentTable : Table, IDocumentElement
    {
        public DocumentTable(ITableColorScheme colorScheme)
        {
            ColorScheme = colorScheme;
        }

        public ITableColorScheme ColorScheme { get; }
        public IList<DocumentTableColumn> Columns { get; } = new List<DocumentTableColumn>();
        public bool IsFirstRowHeader { get; set; }
        public bool ShowBorders { get; set; }
        public double? WidthInPercent { get; set; }

        /// <summary>
        /// With a header row the data starts at row 1.
        /// </summary>
        public int FirstDataRowIndex => IsFirstRowHeader ? 1 : 0;

        public override int ColumnCount => Columns.Count;

        public virtual void Accept(IDocumentElementVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
