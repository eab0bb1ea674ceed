/*
 * Averages cycle time across tunnels, weighting each tunnel by the gaps between its rounds, which
 * is rounds minus one. Tunnels without a cycle time are skipped. The result is none when there are
 * no gaps in total.
 */
namespace Garvobex.Um.Server.Analysis.Sites.GetSiteReport
{
	using System.Collections.Generic;
	using System.Linq;
	using ValleVex;
	using Garvobex.Um.Server.Analysis.Tunnels;

	public class SiteAverageRoundCycleTimeAggregator : ISiteAverageRoundCycleTimeAggregator
	{
		public Maybe<double> GetAverageRoundCycleTimeInMinutes(
			IList<TunnelSummary> tunnels)
		{
			return tunnels.Select(tunnel => (
					numberOfRounds: tunnel.NumberOfRounds,
					averageCycleTime: tunnel.MinutesAverageRoundCycleTime))
				.Choose(tunnel => tunnel.averageCycleTime.Map(c => (numberOfBreaks: tunnel.numberOfRounds - 1, c)))
				.Aggregate((numberOfBreaks: 0, cycleTime: 0.0), (aggregate, tunnel) => (
					aggregate.numberOfBreaks + tunnel.numberOfBreaks,
					aggregate.cycleTime + tunnel.numberOfBreaks * tunnel.c))
				.Pipe(result => result.numberOfBreaks == 0 ? Maybe<double>.Nothing : (result.cycleTime / result.numberOfBreaks).ToJust());
		}
    }
}
