/*
 * Bool constraint whose loose-mode parsing uses bool.TryParse. "true", "FALSE" and " True " parse,
 * while "1", "yes" and null yield Nothing, so the base falls back to raw equality.
 */
namespace ValleVex.Reporting.DataStructures.Tabular.Cells.Constraints
{
    public class BoolCellConstraint : CellConstraintBase<bool, BoolCell>
    {
        public BoolCellConstraint(bool expected, CellComparisonMode cellComparisonMode = CellComparisonMode.Strict) : base(expected, cellComparisonMode)
        {
        }

        public override Maybe<bool> Parse(string actualString)
        {
            bool parsed;
            if (!bool.TryParse(actualString, out parsed))
            {
                return Maybe<bool>.Nothing;
            }

            return Maybe<bool>.Just(parsed);
        }
    }
}
