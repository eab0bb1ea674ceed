/*
 * Combines several hole summary arrays into a single array of HoleSummaryItem values.
 */
using System.Collections.Generic;
using Garvobex.Um.Server.Analysis.Tunnels;

namespace Garvobex.Um.Server.Analysis.Sites.GetSiteReport
{
    public interface IHoleSummaryAggregator
    {
        HoleSummaryItem[] Sum(IEnumerable<HoleSummaryItem[]> holeSummaries);
    }
}
