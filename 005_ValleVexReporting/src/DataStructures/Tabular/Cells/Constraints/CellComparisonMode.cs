/*
 * Strict requires the exact typed cell; Loose also accepts parsed strings and equal raw values.
 */
namespace ValleVex.Reporting.DataStructures.Tabular.Cells.Constraints
{
    public enum CellComparisonMode
    {
        Strict,
        Loose
    }
}
