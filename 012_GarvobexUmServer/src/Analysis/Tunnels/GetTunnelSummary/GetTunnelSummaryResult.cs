/*
 * Result types for a tunnel summary: one object with totals, averages, percentages and optional
 * values, plus one row per hole type. Rows are built from domain summary items by copying their
 * four fields in order.
 */
using ValleVex;
using System.Linq;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummary
{
    public class GetTunnelSummaryResult
    {
        public GetTunnelSummaryResult(
            HoleSummaryItemResult[] holeSummary,
            double minutesDrilled,
            double minutesLogged,
            Maybe<double> minutesAverageRoundCycleTime,
            double percentageDrilled,
            double metersAveragePullLength,
            double percentageAveragePullLengthEfficiency,
            Maybe<TunnelTimeSummaryResult> tunnelTimeSummary)
        {
            HoleSummary = holeSummary;
            MinutesDrilled = minutesDrilled;
            MinutesLogged = minutesLogged;
            MinutesAverageRoundCycleTime = minutesAverageRoundCycleTime;
            PercentageDrilled = percentageDrilled;
            MetersAveragePullLength = metersAveragePullLength;
            PercentageAveragePullLengthEfficiency = percentageAveragePullLengthEfficiency;
            TunnelTimeSummary = tunnelTimeSummary;
        }

        public HoleSummaryItemResult[] HoleSummary { get; }
        public double MinutesDrilled { get; }
        public double MinutesLogged { get; }
        /// <summary>
        /// Maybe holds the case where no average round cycle time exists; the report shows a
        /// translated not-applicable text for it.
        /// </summary>
        public Maybe<double> MinutesAverageRoundCycleTime { get; }
        public double PercentageDrilled { get; }
        public double MetersAveragePullLength { get; }
        public double PercentageAveragePullLengthEfficiency { get; }
        /// <summary>
        /// Present only when the source summary has a time summary.
        /// </summary>
        public Maybe<TunnelTimeSummaryResult> TunnelTimeSummary { get; }
    }

    public class HoleSummaryItemResult
    {
        public HoleSummaryItemResult(HoleTypeCategory holeType, int numberOfHoles, double metersDrilled, double minutesDrilled)
        {
            HoleType = holeType;
            NumberOfHoles = numberOfHoles;
            MetersDrilled = metersDrilled;
            MinutesDrilled = minutesDrilled;
        }

        public HoleTypeCategory HoleType { get; }
        public int NumberOfHoles { get; }
        public double MetersDrilled { get; }
        /// <summary>
        /// Unlike the other properties, this one can be reassigned after construction.
        /// </summary>
        public double MinutesDrilled { get; set; }

        /// <summary>
        /// Gives a row for a hole type with no holes, no meters and no minutes.
        /// </summary>
        public static HoleSummaryItemResult Zero(HoleTypeCategory holeType)
            => new HoleSummaryItemResult(holeType, 0, 0, 0);

        /// <summary>
        /// Keeps the input order and length; an empty array yields an empty array.
        /// </summary>
        public static HoleSummaryItemResult[] Create(HoleSummaryItem[] items)
        {
            HoleSummaryItemResult CreateHoleSummaryItemResult(HoleSummaryItem item)
                => new HoleSummaryItemResult(item.HoleType, item.NumberOfHoles, item.MetersDrilled, item.MinutesDrilled);

            return items.Select(CreateHoleSummaryItemResult).ToArray();
        }
    }
}
