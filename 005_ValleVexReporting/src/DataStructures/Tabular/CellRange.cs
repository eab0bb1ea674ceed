/*
 * Immutable rectangle of cell coordinates, given as start and end row and column indexes, with
 * value equality over all four indexes and a text form such as (0,2) (3,2).
 */
namespace ValleVex.Reporting.DataStructures.Tabular
{
    public class CellRange
    {
        public CellRange(int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex)
        {
            StartRowIndex = startRowIndex;
            StartColumnIndex = startColumnIndex;
            EndRowIndex = endRowIndex;
            EndColumnIndex = endColumnIndex;
        }

        public int StartRowIndex { get; }

        public int StartColumnIndex { get; }

        public int EndRowIndex { get; }

        public int EndColumnIndex { get; }

        public override int GetHashCode()
        {
            return (StartRowIndex + EndColumnIndex + StartRowIndex + EndRowIndex).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Anything that is null or is not a CellRange compares unequal instead of throwing.
            var that = obj as CellRange;
            if (that == null)
            {
                return false;
            }

            return StartRowIndex == that.StartRowIndex && StartColumnIndex == that.StartColumnIndex &&
                   EndRowIndex == that.EndRowIndex && EndColumnIndex == that.EndColumnIndex;
        }

        public override string ToString()
        {
            return $"({StartRowIndex},{StartColumnIndex}) ({EndRowIndex},{EndColumnIndex})";
        }
    }
}
