/*
 * Double constraint that strict mode matches only against DoubleCell. Loose mode parses strings
 * with TryParseDoubleInvariant. Parsed values are compared with exact Equals, with no tolerance.
 */
namespace ValleVex.Reporting.DataStructures.Tabular.Cells.Constraints
{
    public class DoubleCellConstraint : CellConstraintBase<double, DoubleCell>
    {
        public DoubleCellConstraint(double expected, CellComparisonMode cellComparisonMode = CellComparisonMode.Strict) : base(expected, cellComparisonMode)
        {
        }

        public override Maybe<double> Parse(string actualString)
        {
            double parsed;
            if (!actualString.TryParseDoubleInvariant(out parsed))
            {
                return Maybe<double>.Nothing;
            }

            return Maybe<double>.Just(parsed);
        }
    }
}
