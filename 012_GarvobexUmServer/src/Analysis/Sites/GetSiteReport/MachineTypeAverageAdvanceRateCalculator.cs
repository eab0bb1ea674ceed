/*
 * Pools every tunnel's round aggregates, groups them by boom count and, per group, divides the
 * summed lengths by the summed averagePull values. The quotient is treated as a per-minute rate
 * and scaled to a day. Groups whose pull sum is zero are dropped. Results are sorted by ascending
 * boom count.
 */
namespace Garvobex.Um.Server.Analysis.Sites.GetSiteReport
{
	using System.Collections.Generic;
	using System.Linq;
	using ValleVex;
	using Tunnels;

	public class MachineTypeAverageAdvanceRateCalculator : IMachineTypeAverageAdvanceRateCalculator
	{
		public MachineTypeAdvanceRateResult[] GetAverageAdvanceRateInMetersPerDayByMachineType(IEnumerable<Tunnel> tunnels)
		{
			return tunnels
				.SelectMany(t => t.RoundAggregates())
				.GroupBy(x => x.numberOfBooms, x => (lengthInMeters: x.length, averagePullLengthInMeters: x.averagePull))
				.Choose(group =>
				{
					// Entries without an averagePull are skipped. For example, lengths 4 and 6
					// with pulls 2 and 3 give sums of 10 and 5, so the quotient is 2.
					var aggregate = group.Choose(x => x.averagePullLengthInMeters.Map(c => (sumLengthInMeters: x.lengthInMeters, sumAveragePullLength: c))).Aggregate((sumLengthInMeters: 0.0, sumAveragePullLength: 0.0), (sum, next) => (sum.sumLengthInMeters + next.sumLengthInMeters, sum.sumAveragePullLength + next.sumAveragePullLength));
					if (!aggregate.sumAveragePullLength.IsWithinEpsilonOf(0))
					{
						var averageAdvanceRateInMetersPerMinute = aggregate.sumLengthInMeters / aggregate.sumAveragePullLength;
						return Maybe<(int numberOfBooms, double averageAdvanceRateInMetersPerMinute)>.Just((numberOfBooms: group.Key, averageAdvanceRateInMetersPerMinute));
					}

					return Maybe<(int numberOfBooms, double averageAdvanceRateInMetersPerMinute)>.Nothing;
				})
				.Select(group =>
				{
					var (numberOfBooms, averageAdvanceRateInMetersPerMinute) = group;
					// A quotient of 2 becomes 2880 after multiplying by 1440 minutes per day.
					return new MachineTypeAdvanceRateResult(numberOfBooms, averageAdvanceRateInMetersPerMinute * 1440);
				})
				.OrderBy(r => r.NumberOfBooms)
				.ToArray();
		}
	}
}
