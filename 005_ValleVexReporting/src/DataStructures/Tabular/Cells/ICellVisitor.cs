/*
 * Visitor with one overload per cell type. Each subclass's Accept calls its own overload; a
 * TypedCell<T> outside these types falls back to Visit(Cell).
 */
namespace ValleVex.Reporting.DataStructures.Tabular.Cells
{
    public interface ICellVisitor<out T>
    {
        T Visit(Cell cell);
        T Visit(BoolCell cell);
        T Visit(DateTimeCell cell);
        T Visit(DoubleCell cell);
        T Visit(IntCell cell);
        T Visit(PercentCell cell);
        T Visit(StringCell cell);
        T Visit(TimeSpanCell cell);
    }
}
