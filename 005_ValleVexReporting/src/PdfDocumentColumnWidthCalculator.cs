using System.Collections.Generic;
using System.Linq;

namespace ValleVex.Reporting {
    /// <summary>
    /// A column with WidthInPercent gets that share of the available width, the others share what
    /// is left equally; when the shares add up to more than the available width, all are scaled
    /// down to fit. For example 17 cm with columns of 50 %, none and none gives 8.5, 4.25 and 4.25.
    /// </summary>
    public class PdfDocumentColumnWidthCalculator : IPdfDocumentColumnWidthCalculator {
        public IEnumerable<double> CalculateColumnWidths( IEnumerable<DocumentTableColumn> columns, double totalAvailableWidth ) {
            List<DocumentTableColumn> columnList = columns.ToList();
            double fixedWidth = columnList.Where( x => x.WidthInPercent.HasValue ).Sum( x => x.WidthInPercent.Value * totalAvailableWidth / 100 );
            int freeColumnCount = columnList.Count( x => !x.WidthInPercent.HasValue );
            double freeWidth = freeColumnCount == 0 ? 0 : System.Math.Max( 0, totalAvailableWidth - fixedWidth ) / freeColumnCount;

            List<double> widths = columnList.Select( x => x.WidthInPercent.HasValue ? x.WidthInPercent.Value * totalAvailableWidth / 100 : freeWidth ).ToList();
            double scale = widths.Sum() > totalAvailableWidth ? totalAvailableWidth / widths.Sum() : 1;
            return widths.Select( x => x * scale ).ToList();
        }
    }
}
