/*
 * Read-only result holding a tunnel's start time, last logged time, estimated finish time and
 * estimated minutes to completion, all set by the constructor.
 */
using System;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummary
{
    public class TunnelTimeSummaryResult
    {
        public TunnelTimeSummaryResult(DateTime startTime,
            DateTime lastLoggedTime,
            DateTime estimatedTimeWhenFinished,
            int estimatedMinutesToCompletion)
        {
            StartTime = startTime;
            LastLoggedTime = lastLoggedTime;
            EstimatedTimeWhenFinished = estimatedTimeWhenFinished;
            EstimatedMinutesToCompletion = estimatedMinutesToCompletion;
        }

        public DateTime StartTime { get; }
        public DateTime LastLoggedTime { get; }
        public DateTime EstimatedTimeWhenFinished { get; }
        /// <summary>
        /// Whole minutes, unlike the double minute values in the summary result.
        /// </summary>
        public int EstimatedMinutesToCompletion { get; }
    }
}
