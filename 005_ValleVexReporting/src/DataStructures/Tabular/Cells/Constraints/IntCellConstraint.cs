/*
 * Int constraint that strict mode matches only against IntCell. Loose mode parses strings with
 * TryParseIntInvariant. A non-string value matches only if it is a boxed int equal to Expected, so
 * a boxed long never matches.
 */
namespace ValleVex.Reporting.DataStructures.Tabular.Cells.Constraints
{
    public class IntCellConstraint : CellConstraintBase<int, IntCell>
    {
        public IntCellConstraint(int expected, CellComparisonMode cellComparisonMode = CellComparisonMode.Strict) : base(expected, cellComparisonMode)
        {
        }

        public override Maybe<int> Parse(string actualString)
        {
            int parsed;
            if (!actualString.TryParseIntInvariant(out parsed))
            {
                return Maybe<int>.Nothing;
            }

            return Maybe<int>.Just(parsed);
        }
    }
}
