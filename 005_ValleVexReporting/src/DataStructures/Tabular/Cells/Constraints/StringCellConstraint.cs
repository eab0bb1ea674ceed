/*
 * String constraint. Strict mode needs a StringCell. Loose mode accepts any cell holding a string,
 * because Parse wraps the string unchanged and cannot fail.
 */
namespace ValleVex.Reporting.DataStructures.Tabular.Cells.Constraints
{
    public class StringCellConstraint : CellConstraintBase<string, StringCell>
    {
        public StringCellConstraint(string expected, CellComparisonMode cellComparisonMode = CellComparisonMode.Strict) : base(expected, cellComparisonMode)
        {
        }

        public override Maybe<string> Parse(string actualString)
        {
            return Maybe<string>.Just(actualString);
        }
    }
}
