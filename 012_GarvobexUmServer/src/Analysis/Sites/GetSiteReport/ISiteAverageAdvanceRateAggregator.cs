/*
 * Averages advance rate in meters per minute over tunnel summaries, returned as Maybe so a value
 * can be absent.
 */
using System.Collections.Generic;
using ValleVex;
using Garvobex.Um.Server.Analysis.Tunnels;

namespace Garvobex.Um.Server.Analysis.Sites.GetSiteReport
{
    public interface ISiteAverageAdvanceRateAggregator
    {
        Maybe<double> GetAverageAdvanceRateInMetersPerMinute(IEnumerable<TunnelSummary> tunnels);
    }
}
