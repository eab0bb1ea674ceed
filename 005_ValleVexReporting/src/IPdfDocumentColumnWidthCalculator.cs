/*
 * Splits a total available width into widths for the given table columns.
 */
using System.Collections.Generic;

namespace ValleVex.Reporting
{
    public interface IPdfDocumentColumnWidthCalculator
    {
        IEnumerable<double> CalculateColumnWidths(IEnumerable<DocumentTableColumn> columns, double totalAvailableWidth);
    }
}
