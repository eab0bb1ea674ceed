/*
 * Turns a tunnel summary into two translated sheets: a summary sheet of time estimates and overall
 * figures, and a hole summary sheet with one row per hole type. Every label and the not-applicable
 * text go through the translator in the given culture, so the same keys yield headers in the
 * requested language. Missing optional values are shown as the translated not-applicable text and
 * are not left out, so the layout stays fixed.
 */
using ValleVex;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummaryReport
{
    public class TunnelSummaryReportCreator : ITunnelSummaryReportCreator
    {
        private readonly ITranslator _translator;

        public TunnelSummaryReportCreator(ITranslator translator)
        {
            _translator = translator;
        }

        public IEnumerable<Sheet> Create(TunnelSummary tunnelSummary, CultureInfo culture)
        {
            Row CreateHoleTypeRow(string holeTypeTranslationKey, HoleTypeCategory holeType)
            {
                // Single throws when the summary has no entry, or more than one, for this hole
                // type. The hole summary must therefore hold exactly one item for each of the five
                // categories used below.
                var summary = tunnelSummary.HoleSummary.Single(s => s.HoleType == holeType);

                return new Row(
                    Translate(holeTypeTranslationKey),
                    summary.NumberOfHoles,
                    summary.MetersDrilled,
                    summary.MinutesDrilled);
            }

            // The first row is the header. The hole type rows follow in this fixed order, whatever
            // the order of items in the summary.
            var holeSummaryReport = new Sheet(
                Translate("HOLE_SUMMARY"),
                new List<Row>
                {
                    new Row(
                        Translate("HOLE_TYPE"),
                        Translate("NUMBER_OF_HOLES"),
                        Translate("TOTAL_LENGTH_M"),
                        Translate("TOTAL_TIME_MINUTES")),
                        CreateHoleTypeRow("BOLT", HoleTypeCategory.Bolt),
                        CreateHoleTypeRow("BLAST", HoleTypeCategory.Blast),
                        CreateHoleTypeRow("INJECTION", HoleTypeCategory.Injection),
                        CreateHoleTypeRow("OTHER", HoleTypeCategory.Others),
                        CreateHoleTypeRow("UNSPECIFIED", HoleTypeCategory.Undefined),
                });

            Row CreateRow(string headerTranslationKey, object value) => new Row(Translate(headerTranslationKey), value);

            // Without a time summary the same three labels still appear, each paired with the
            // not-applicable text, so the row count and order do not change.
            var tunnelTimeSummary = tunnelSummary.TunnelTimeSummary.Fold(
                timeSummary => new List<Row>
                {
                    CreateRow("START_TIME", timeSummary.StartTime),
                    CreateRow("ESTIMATED_MINUTES_TO_COMPLETION", timeSummary.EstimatedMinutesToCompletion),
                    CreateRow("ESTIMATED_TIME_WHEN_FINISHED", timeSummary.EstimatedTimeWhenFinished),
                },
                () => new List<Row>
                {
                    CreateRow("START_TIME", TranslateNotApplicable()),
                    CreateRow("ESTIMATED_MINUTES_TO_COMPLETION", TranslateNotApplicable()),
                    CreateRow("ESTIMATED_TIME_WHEN_FINISHED", TranslateNotApplicable()),
                });

            // Time rows come first, followed by the overall figures.
            var summaryRows = new List<Row>(tunnelTimeSummary);
            summaryRows.AddRange(new List<Row>
                {
                    CreateRow("AVERAGE_PULL_LENGTH", tunnelSummary.MetersAveragePullLength),
                    CreateRow("AVERAGE_ROUND_CYCLE_TIME", tunnelSummary.MinutesAverageRoundCycleTime.Fold(x => (object) x, () => TranslateNotApplicable())),
                    CreateRow("MINUTES_DRILLED", tunnelSummary.MinutesDrilled),
                    CreateRow("MINUTES_LOGGED", tunnelSummary.MinutesLogged),
                    CreateRow("PERCENTAGE_AVERAGE_PULL_LENGTH_EFFICIENCY", tunnelSummary.PercentageAveragePullLengthEfficiency),
                    CreateRow("PERCENTAGE_DRILLED", tunnelSummary.PercentageDrilled),
                });

            var sheet = new Sheet(Translate("SUMMARY"), summaryRows);

            // The summary sheet comes before the hole summary sheet.
            return new[] { sheet, holeSummaryReport };

            // These local functions are declared after the return but can be called above it,
            // since C# local functions are in scope for the whole method.
            string TranslateNotApplicable()
                => Translate("NOT_APPLICABLE");

            string Translate(string text)
                => _translator.Translate(text, culture);
        }
    }
}
