/*
 * Substring variant. It overrides Matches(string), so in both modes a string value matches when it
 * contains Expected, using ordinal, case-sensitive string.Contains.
 */
namespace ValleVex.Reporting.DataStructures.Tabular.Cells.Constraints
{
    public class StringContainsCellConstraint : StringCellConstraint
    {
        public StringContainsCellConstraint(string expected, CellComparisonMode cellComparisonMode = CellComparisonMode.Strict) : base(expected, cellComparisonMode)
        {
        }

        public override bool Matches(string actual)
        {
            return actual.Contains(Expected);
        }
    }
}
