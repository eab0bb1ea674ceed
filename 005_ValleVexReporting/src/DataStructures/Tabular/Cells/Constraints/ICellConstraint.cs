/*
 * Predicate over a single Cell that also exposes the value it expects.
 */
namespace ValleVex.Reporting.DataStructures.Tabular.Cells.Constraints
{
    public interface ICellConstraint
    {
        bool Matches(Cell cell);
        object ExpectedValue { get; }
    }
}
