/*
 * Computes a site-wide advance rate per minute: each tunnel's average pull over its average cycle
 * time, weighted by round count. Tunnels lacking a cycle time, or with zero pull, zero cycle time
 * or no rounds, are skipped. The result is none when no tunnel qualifies.
 */
namespace Garvobex.Um.Server.Analysis.Sites.GetSiteReport
{
	using System.Collections.Generic;
	using System.Linq;
	using ValleVex;
	using Tunnels;

	public class SiteAverageAdvanceRateAggregator : ISiteAverageAdvanceRateAggregator
	{
		public Maybe<double> GetAverageAdvanceRateInMetersPerMinute(IEnumerable<TunnelSummary> tunnels)
		{
			return tunnels
				.Choose(tunnel =>
					tunnel.MinutesAverageRoundCycleTime
						.Map(cycleTime => (tunnel.MetersAveragePullLength, cycleTime, tunnel.NumberOfRounds)))
				.Where(tunnel => !tunnel.MetersAveragePullLength.IsWithinEpsilonOf(0)
				                 && !tunnel.cycleTime.IsWithinEpsilonOf(0)
				                 && tunnel.NumberOfRounds > 0)
				.Select(tunnel => (value: tunnel.MetersAveragePullLength / tunnel.cycleTime * tunnel.NumberOfRounds, tunnel.NumberOfRounds))
				.Aggregate((value: 0d, tunnels: 0), (agg, tunnel) => (value: agg.value + tunnel.value,
					tunnels: agg.tunnels + tunnel.NumberOfRounds))
				.Pipe(x => x.ToMaybeWhen(x.tunnels > 0))
				.Map(x => x.value / x.tunnels);
		}
	}
}
