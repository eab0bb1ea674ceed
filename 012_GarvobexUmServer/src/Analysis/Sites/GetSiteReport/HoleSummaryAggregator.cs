/*
 * Merges many per-tunnel hole summary arrays into one array holding a single entry per hole type.
 * Holes, meters and minutes are summed, starting from a zero item for that type.
 */
namespace Garvobex.Um.Server.Analysis.Sites.GetSiteReport
{
	using System.Collections.Generic;
	using System.Linq;
	using Tunnels;

	public class HoleSummaryAggregator : IHoleSummaryAggregator
    {
        /// <summary>
        /// Keeps the first item's HoleType; within a group every item shares the key, so the type
        /// is preserved.
        /// </summary>
        private HoleSummaryItem Add(HoleSummaryItem first, HoleSummaryItem second)
        {
            return new HoleSummaryItem(
                first.HoleType, 
                first.NumberOfHoles + second.NumberOfHoles, 
                first.MetersDrilled + second.MetersDrilled, 
                first.MinutesDrilled + second.MinutesDrilled);
        }

        public HoleSummaryItem[] Sum(IEnumerable<HoleSummaryItem[]> holeSummaries)
        {
            return holeSummaries
                .SelectMany(s => s)
                .GroupBy(s => s.HoleType)
                .Select(s => s.Aggregate(HoleSummaryItem.Zero(s.Key), Add))
                .ToArray();
        }
    }
}
