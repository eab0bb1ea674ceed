/*
 * DateTime constraint for DateTimeCell. In loose mode a string value is parsed with
 * TryParseDateTimeInvariant. A string it rejects yields Nothing, and the fallback then compares a
 * DateTime with a string, which never matches.
 */
using System;

namespace ValleVex.Reporting.DataStructures.Tabular.Cells.Constraints
{
    public class DateTimeCellConstraint : CellConstraintBase<DateTime, DateTimeCell>
    {
        public DateTimeCellConstraint(DateTime expected, CellComparisonMode cellComparisonMode = CellComparisonMode.Strict) : base(expected, cellComparisonMode)
        {
        }

        public override Maybe<DateTime> Parse(string actualString)
        {
            DateTime parsed;
            if (!actualString.TryParseDateTimeInvariant(out parsed))
            {
                return Maybe<DateTime>.Nothing;
            }

            return Maybe<DateTime>.Just(parsed);
        }
    }
}
