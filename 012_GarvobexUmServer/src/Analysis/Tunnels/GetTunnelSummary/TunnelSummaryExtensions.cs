/*
 * Converts a domain tunnel summary into its result shape. Scalar fields are copied as they are,
 * hole rows go through HoleSummaryItemResult.Create, and the optional time summary is mapped only
 * when present.
 */
using ValleVex;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummary
{
    public static class TunnelSummaryExtensions
    {
        public static GetTunnelSummaryResult ToTunnelSummaryResult(this TunnelSummary summary)
        {
            return new GetTunnelSummaryResult(
                HoleSummaryItemResult.Create(summary.HoleSummary),
                summary.MinutesDrilled,
                summary.MinutesLogged,
                summary.MinutesAverageRoundCycleTime,
                summary.PercentageDrilled,
                summary.MetersAveragePullLength,
                summary.PercentageAveragePullLengthEfficiency,
                summary.TunnelTimeSummary.Map(CreateTunnelTimeSummaryResult));
        }

        /// <summary>
        /// Copies the four time fields in constructor order; Map never calls this for a missing
        /// time summary.
        /// </summary>
        private static TunnelTimeSummaryResult CreateTunnelTimeSummaryResult(TunnelTimeSummary timeSummary)
            => new TunnelTimeSummaryResult(timeSummary.StartTime, timeSummary.LastLoggedTime, timeSummary.EstimatedTimeWhenFinished, timeSummary.EstimatedMinutesToCompletion);
    }
}
