/*
 * Keeps the value typed in Value, while the base Cell holds the same value as an object for
 * equality and output.
 */
namespace ValleVex.Reporting.DataStructures.Tabular.Cells
{
    public class TypedCell<T> : Cell
    {
        public TypedCell(T value)
            : base(value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
