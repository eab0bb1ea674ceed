/*
 * Base for constraints that check one cell against an expected value of type TValue. Subclasses
 * supply Parse for string contents and may override Matches(TValue) to change how values are
 * compared.
 */
namespace ValleVex.Reporting.DataStructures.Tabular.Cells.Constraints
{
    public abstract class CellConstraintBase<TValue, TCell> : ICellConstraint
    {
        protected readonly TValue Expected;
        /// <summary>
        /// Called only in loose mode, and only when the cell's value is a string.
        /// </summary>
        public abstract Maybe<TValue> Parse(string actualString);

        protected CellConstraintBase(TValue expected, CellComparisonMode cellComparisonMode = CellComparisonMode.Strict)
        {
            CellComparisonMode = cellComparisonMode;
            Expected = expected;
        }

        public CellComparisonMode CellComparisonMode { get; }

        public bool Matches(Cell cell)
        {
            var actualValue = cell.ToObject();
            if (CellComparisonMode == CellComparisonMode.Strict)
            {
                // The cell must be a TCell or a subclass of it. A strict DoubleCellConstraint
                // therefore rejects a PercentCell, because PercentCell is not a DoubleCell.
                if (cell is TCell == false)
                {
                    return false;
                }

                return Matches((TValue) actualValue);
            }

            var actualString = actualValue as string;
            var maybeActual = Maybe<TValue>.Nothing;
            if (actualString != null)
            {
                maybeActual = Parse(actualString);
            }

            // Example with IntCellConstraint(5, Loose): Cell("5") parses to 5 and matches.
            // IntCell(5) is not a string, so it matches through boxed equality. DoubleCell(5.0)
            // fails, because boxed 5 and 5.0 are not equal.
            return maybeActual.Fold(Matches, () => Equals(Expected, actualValue));
        }

        public virtual bool Matches(TValue actual)
        {
            return Equals(Expected, actual);
        }

        public object ExpectedValue => Expected;

        public override string ToString()
        {
            return $"Constraint <{ExpectedValue}>";
        }
    }
}
