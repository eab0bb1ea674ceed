/*
 * Builds a site's analysis report. Handle loads the site with its tunnels and their rounds in one
 * query. CreateSiteReportResult then turns each tunnel into a summary and passes those summaries
 * to injected aggregators for completion, drilled share, cycle time, advance rate and hole totals.
 * The machine-type rates are the exception: they are computed from the raw tunnels. A missing site
 * yields the SiteNotFound error.
 */
namespace Garvobex.Um.Server.Analysis.Sites.GetSiteReport
{
	using System;
	using System.Linq;
	using System.Threading.Tasks;
	using ValleVex;
	using Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummary;
	using Microsoft.EntityFrameworkCore;
	using Tunnels;

	public class GetSiteReportHandler : IGetSiteReportHandler
    {
        private readonly AnalysisContext _context;
        private readonly ISiteAverageRoundCycleTimeAggregator _cycleTimeAggregator;
        private readonly ISiteAverageAdvanceRateAggregator _advanceRateAggregator;
        private readonly IMachineTypeAverageAdvanceRateCalculator _machineTypeAverageAdvanceRateCalculator;
        private readonly ITunnelSummaryService _tunnelSummaryService;
        private readonly IHoleSummaryAggregator _holeSummaryAggregator;
        /// <summary>
        /// Builds the SiteNotFound error only on the branch where the lookup finds no site.
        /// </summary>
        private readonly Func<Result<GetSiteReportResult>> _siteNotFound = () =>
	        Error.SiteNotFound.ToError<GetSiteReportResult>();

        public GetSiteReportHandler(
            AnalysisContext context,
            ISiteAverageRoundCycleTimeAggregator cycleTimeAggregator,
            ISiteAverageAdvanceRateAggregator advanceRateAggregator,
            ITunnelSummaryService tunnelSummaryService,
            IHoleSummaryAggregator holeSummaryAggregator,
            IMachineTypeAverageAdvanceRateCalculator machineTypeAverageAdvanceRateCalculator)
        {
	        _context = context;
            _cycleTimeAggregator = cycleTimeAggregator;
            _advanceRateAggregator = advanceRateAggregator;
            _tunnelSummaryService = tunnelSummaryService;
            _holeSummaryAggregator = holeSummaryAggregator;
            _machineTypeAverageAdvanceRateCalculator = machineTypeAverageAdvanceRateCalculator;
        }

        public async Task<Result<GetSiteReportResult>> Handle(Guid siteId)
        {
	        // Tunnels and rounds are eager-loaded because the report is computed from this loaded
	        // graph. SingleOrDefaultAsync gives null when nothing matches, which becomes an empty
	        // Maybe so Fold calls _siteNotFound. It throws if several sites share the id.
	        return await _context.Sites
		        .Include(s => s.Tunnels)
		        .ThenInclude(t => t.Rounds)
		        .SingleOrDefaultAsync(site => site.Id == siteId)
		        .Then(s => s.ToMaybe().Fold(CreateSiteReportResult, _siteNotFound));
        }

        private Result<GetSiteReportResult> CreateSiteReportResult(Site site)
        {
	        // Get returns a pair and only its second element, the summary, is used. The list is
	        // materialized because it is enumerated several times below, and the cycle-time
	        // aggregator takes an IList.
	        var tunnelSummaries = site.Tunnels
		        .Select(_tunnelSummaryService.Get)
		        .Select(x => x.Item2)
		        .ToList();

	        // A tunnel at 99.96 percent counts as completed, while one at 99.9 does not.
	        var completedTunnels = tunnelSummaries.Count(x => x.PercentageDrilled >= 99.95);
	        // Drilled length is Length times PercentageDrilled over 100. For example, tunnels of
	        // 100 m at 50 percent and 300 m at 100 percent give totals of 400 and 350.
	        var lengthAggregate = tunnelSummaries.Select(t => (lengthInMeters: t.Length, drilledLengthInMeters: t.Length * t.PercentageDrilled / 100)).Aggregate((totalLength: 0.0, drilledLength: 0.0), (agg, t) => (agg.totalLength + t.lengthInMeters, agg.drilledLength + t.drilledLengthInMeters));
	        // This is a fraction, not a percentage: 350 over 400 gives 0.875. A site with no
	        // tunnels, or only zero-length ones, gets 0 instead of a division by zero.
	        var percentageOfTotalIsDrilled = lengthAggregate.totalLength.IsWithinEpsilonOf(0) ? 0.0 : lengthAggregate.drilledLength / lengthAggregate.totalLength;

	        var averageRoundCycleTimeInMinutes = _cycleTimeAggregator.GetAverageRoundCycleTimeInMinutes(tunnelSummaries);
	        // Scales the per-minute rate by 1440 minutes a day; an absent rate stays absent.
	        var averageAdvanceRateInMetersPerDay = _advanceRateAggregator.GetAverageAdvanceRateInMetersPerMinute(tunnelSummaries).Map(x => x * 1440);

	        var machineTypeAdvanceRates = _machineTypeAverageAdvanceRateCalculator.GetAverageAdvanceRateInMetersPerDayByMachineType(site.Tunnels);
	        var holeSummary = tunnelSummaries.Select(t => t.HoleSummary).Pipe(_holeSummaryAggregator.Sum);

	        return new GetSiteReportResult(
				        site.Name,
				        site.Tunnels.Count,
				        completedTunnels,
				        percentageOfTotalIsDrilled,
				        averageRoundCycleTimeInMinutes,
				        averageAdvanceRateInMetersPerDay,
				        machineTypeAdvanceRates,
				        HoleSummaryItemResult.Create(holeSummary))
		        .ToOk();
        }


    }

    /// <summary>
    /// The two averages are Maybe because the aggregators return none when no tunnel supplies
    /// usable data.
    /// </summary>
    public class GetSiteReportResult
    {
        public string SiteName { get; }
        public int NumberOfTunnels { get; }
        public int TunnelsCompleted { get; }
        public double PercentOfTotalLengthDrilled { get; }
        public Maybe<double> AverageCycleTimeInMinutes { get; }
        public Maybe<double> AverageAdvanceRateInMetersPerDay { get; }
        public MachineTypeAdvanceRateResult[] MachineTypeAdvanceRates { get; }
        public HoleSummaryItemResult[] HoleSummary { get; }

        public GetSiteReportResult(
            string siteName,
            int numberOfTunnels,
            int tunnelsCompleted,
            double percentOfTotalLengthDrilled,
            Maybe<double> averageCycleTimeInMinutes,
            Maybe<double> averageAdvanceRateInMetersPerDay,
            MachineTypeAdvanceRateResult[] machineTypeAdvanceRates,
            HoleSummaryItemResult[] holeSummary)
        {
            SiteName = siteName;
            NumberOfTunnels = numberOfTunnels;
            TunnelsCompleted = tunnelsCompleted;
            PercentOfTotalLengthDrilled = percentOfTotalLengthDrilled;
            AverageCycleTimeInMinutes = averageCycleTimeInMinutes;
            AverageAdvanceRateInMetersPerDay = averageAdvanceRateInMetersPerDay;
            MachineTypeAdvanceRates = machineTypeAdvanceRates;
            HoleSummary = holeSummary;
        }
    }
}
