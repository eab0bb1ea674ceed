/*
 * Averages round cycle time in minutes over a list of tunnel summaries, returned as Maybe so a
 * value can be absent.
 */
using System.Collections.Generic;
using ValleVex;
using Garvobex.Um.Server.Analysis.Tunnels;

namespace Garvobex.Um.Server.Analysis.Sites.GetSiteReport
{
    public interface ISiteAverageRoundCycleTimeAggregator
    {
        Maybe<double> GetAverageRoundCycleTimeInMinutes(IList<TunnelSummary> tunnels);
    }
}
