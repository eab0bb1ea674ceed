/*
 * Builds read-only views of a tunnel: a contour line taken from the section nearest a requested
 * section number, and a summary of drilling progress. TunnelSummaryService loads a tunnel with its
 * rounds, drilled holes and coordinates. It then combines per-category hole totals, drill and log
 * minutes, pull length figures from the injected calculator and a completion fraction from the
 * injected estimator into an immutable TunnelSummary. The same completion fraction drives the
 * finish-time estimate, which is produced only when the tunnel has both a start time and a last
 * logged time.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ValleVex;
using ValleVex.AcMath;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    /// <summary>
    /// One point of the tunnel line as X, Y, Z plus a SequenceNumber; the setters are private, so
    /// the values stay as constructed.
    /// </summary>
    public class TunnelCoordinate : Entity
    {
        public TunnelCoordinate(double x, double y, double z, int sequenceNumber)
        {
            SequenceNumber = sequenceNumber;
            X = x;
            Y = y;
            Z = z;
        }

        public int SequenceNumber { get; private set; }

        public double X { get; private set; }

        public double Y { get; private set; }

        public double Z { get; private set; }
    }

    public static class TunnelExtensions
    {
        /// <summary>
        /// Only sections that have a contour are considered, and the one whose Number is closest to
        /// sectionNumber wins. For sections 10 and 12 and a request of 11.5, the distances are 1.5
        /// and 0.5, so section 12 is used. OrderBy is stable, so on equal distances the section
        /// that comes first in Sections is picked.
        /// </summary>
        public static Maybe<ContourLine> GetContourLine(this Tunnel tunnel, double sectionNumber)
        {
            return tunnel.Sections
                .Where(x => x.HasContour())
                .OrderBy(x => System.Math.Abs(x.Number - sectionNumber))
                .FirstOrNothing()
                .Map(CreateContourLine);

            ContourLine CreateContourLine(Section section)
            {
                // Each contour point is rotated by the section's camber before the points are
                // gathered into the list that backs the ContourLine.
                return section.Contour.Points
                    .Select(p => Rotate(p, section.Camber))
                    .Pipe(points => new ContourLine(points.ToList()));
            }
        }

        /// <summary>
        /// Converts the camber from degrees to radians and negates it, so a camber of 90 gives
        /// -π/180·90 = -π/2, about -1.5708. Only X and Y go through the rotation; the point's
        /// Radius is copied into the result unchanged.
        /// </summary>
        private static ContourLinePoint Rotate(ContourPoint point, double camber)
        {
            return new AcPoint(point.X, point.Y)
                .RotateCounterclockwiseAroundZAxis(-System.Math.PI / 180.0 * camber)
                .Pipe(p => new ContourLinePoint(p.X, p.Y, point.Radius));
        }
    }

    public class TunnelMwdSlicingSettings
    {
        /// <summary>
        /// Leaves all three settings at 0.0, since their setters are private and only the other
        /// constructor assigns them.
        /// </summary>
        public TunnelMwdSlicingSettings()
        {

        }

        public TunnelMwdSlicingSettings(double boxWeightExponent, double maxInfluenceRadius, double preferredBoxSize)
        {
            BoxWeightExponent = boxWeightExponent;
            MaxInfluenceRadius = maxInfluenceRadius;
            PreferredBoxSize = preferredBoxSize;
        }

        public double BoxWeightExponent { get; private set; }

        public double MaxInfluenceRadius { get; private set; }

        public double PreferredBoxSize { get; private set; }
    }

    /// <summary>
    /// Result of TunnelSummaryService.Get; TunnelTimeSummary is empty whenever the finish estimate
    /// cannot be made.
    /// </summary>
    public class TunnelSummary
    {
        public TunnelSummary(HoleSummaryItem[] holeSummary, double minutesDrilled, double minutesLogged,
            Maybe<double> minutesAverageRoundCycleTime, double percentageDrilled, double metersAveragePullLength, double percentageAveragePullLengthEfficiency,
            Maybe<TunnelTimeSummary> tunnelTimeSummary,
            double length, int numberOfRounds)
        {
            HoleSummary = holeSummary;
            MinutesDrilled = minutesDrilled;
            MinutesLogged = minutesLogged;
            MinutesAverageRoundCycleTime = minutesAverageRoundCycleTime;
            PercentageDrilled = percentageDrilled;
            MetersAveragePullLength = metersAveragePullLength;
            PercentageAveragePullLengthEfficiency = percentageAveragePullLengthEfficiency;
            TunnelTimeSummary = tunnelTimeSummary;
            Length = length;
            NumberOfRounds = numberOfRounds;
        }

        public HoleSummaryItem[] HoleSummary { get; }

        public double MinutesDrilled { get; }

        public double MinutesLogged { get; }

        public Maybe<double> MinutesAverageRoundCycleTime { get; }
        
        public double PercentageDrilled { get; }

        public double MetersAveragePullLength { get; }

        public double PercentageAveragePullLengthEfficiency { get; }

        public Maybe<TunnelTimeSummary> TunnelTimeSummary { get; }

        public double Length { get; }

        public int NumberOfRounds { get; }
    }

    public class HoleSummaryItem
    {
        public HoleSummaryItem(HoleTypeCategory holeType, int numberOfHoles, double metersDrilled, double minutesDrilled)
        {
            HoleType = holeType;
            NumberOfHoles = numberOfHoles;
            MetersDrilled = metersDrilled;
            MinutesDrilled = minutesDrilled;
        }

        public HoleTypeCategory HoleType { get; }

        public int NumberOfHoles { get; }

        public double MetersDrilled { get; }

        public double MinutesDrilled { get; set; }

        /// <summary>
        /// Item for a category with no holes: zero holes, zero meters and zero minutes.
        /// </summary>
        public static HoleSummaryItem Zero(HoleTypeCategory holeType)
        {
            return new HoleSummaryItem(holeType, 0, 0.0, 0.0);
        }
    }

    public class TunnelSummaryService : ITunnelSummaryService
    {
        private readonly AnalysisContext _analysisContext;
        private readonly ITunnelCompletionEstimator _tunnelCompletionEstimator;
        private readonly ValleVex.Utils.ITimeService _timeService;
        private readonly IPullLengthCalculator _pullLengthCalculator;

        public TunnelSummaryService(AnalysisContext analysisContext, ITunnelCompletionEstimator tunnelCompletionEstimator,
            ValleVex.Utils.ITimeService timeService, IPullLengthCalculator pullLengthCalculator)
        {
            _analysisContext = analysisContext;
            _tunnelCompletionEstimator = tunnelCompletionEstimator;
            _timeService = timeService;
            _pullLengthCalculator = pullLengthCalculator;
        }

        /// <summary>
        /// Rounds with their DrilledHoles, and the Coordinates, are loaded eagerly because
        /// Get(Tunnel) reads round counts and hole totals from the entity. SingleOrDefaultAsync
        /// returns null for an unknown id, which becomes TunnelNotFound, and it throws if more than
        /// one tunnel matches.
        /// </summary>
        public async Task<Result<(DateTime CreationDate, TunnelSummary TunnelSummary)>> Get(Guid id)
        {
            var tunnel = await _analysisContext.Tunnels
                .Include(x => x.Rounds)
                    .ThenInclude(x => x.DrilledHoles)
                .Include(x => x.Coordinates)
                .SingleOrDefaultAsync(x => x.Id == id);

            if (tunnel == null)
            {
                return Result<(DateTime, TunnelSummary)>.Error(Error.TunnelNotFound);
            }

            return Get(tunnel).ToOk();
        }

        public (DateTime CreationDate, TunnelSummary TunnelSummary) Get(Tunnel tunnel)
        {
            // The timestamp is taken before the summary is built and is returned as the
            // CreationDate beside it.
            var lastUpdated = _timeService.Now;
            var pullLength = _pullLengthCalculator.Calculate(tunnel);
            // The completion fraction is scaled to a percentage, so 0.42 becomes 42.0;
            // Rounds.Count depends on the rounds having been loaded with the tunnel.
            var tunnelSummary = new TunnelSummary(CreateHoleSummary(tunnel), tunnel.NetDrillTimeInMinutes, tunnel.RoundDurationInMinutes, tunnel.GetAverageRoundCycleTimeInMinutes(), 100.0 * _tunnelCompletionEstimator.GetFractionOfTunnelDrilled(tunnel),
                pullLength.AveragePullLength, pullLength.PercentageAveragePullLengthEfficiency, GetEstimatedTimeWhenFinished(tunnel), tunnel.Length, tunnel.Rounds.Count);

            return (lastUpdated, tunnelSummary);
        }

        private HoleSummaryItem[] CreateHoleSummary(Tunnel tunnel)
        {
            HoleSummaryItem CreateHoleSummaryItem(HoleTypeCategory holeType)
            {
                return new HoleSummaryItem(
                    holeType,
                    tunnel.GetNumberOfDrilledHoles(holeType),
                    tunnel.GetTotalDrilledMeters(holeType),
                    tunnel.GetTotalDrilledTime(holeType).TotalMinutes);
            }

            // Always five items, in the fixed order Bolt, Blast, Injection, Others, Undefined,
            // including categories with no drilled holes.
            return new[]
            {
                CreateHoleSummaryItem(HoleTypeCategory.Bolt),
                CreateHoleSummaryItem(HoleTypeCategory.Blast),
                CreateHoleSummaryItem(HoleTypeCategory.Injection),
                CreateHoleSummaryItem(HoleTypeCategory.Others),
                CreateHoleSummaryItem(HoleTypeCategory.Undefined)
            };
        }

        private Maybe<TunnelTimeSummary> GetEstimatedTimeWhenFinished(Tunnel tunnel)
        {
            // Both StartTime and LastLoggedTime must have values; if either is empty, the chain
            // stops and no time summary is produced.
            return tunnel.StartTime
                .Bind(startTime => tunnel.LastLoggedTime.Bind(lastLoggedDate => GetTunnelTimeSummary(tunnel, startTime, lastLoggedDate)));
        }

        private Maybe<TunnelTimeSummary> GetTunnelTimeSummary(Tunnel tunnel, DateTime startTime, DateTime lastLoggedDate)
        {
            var fractionOfTunnelDrilled = _tunnelCompletionEstimator.GetFractionOfTunnelDrilled(tunnel);

            // A zero fraction yields no summary here, because the projection below divides by it.
            if (fractionOfTunnelDrilled.Equals(0.0))
                return Maybe<TunnelTimeSummary>.Nothing;

            // Elapsed time divided by the fraction drilled gives the projected total duration.
            // With 10 hours elapsed and 0.25 drilled, the total is 40 hours and the extra time is
            // 30 hours, so the finish is the current time plus 30 hours, with 1800 minutes
            // remaining. The extra time is added to the current time rather than to
            // lastLoggedDate, and the minutes are truncated to an int.
            var timeDrilling = lastLoggedDate - startTime;
            var estimatedTimeUntilFinish = new TimeSpan((long)(timeDrilling.Ticks / fractionOfTunnelDrilled));
            var extraTime = estimatedTimeUntilFinish - timeDrilling;

            return new TunnelTimeSummary(startTime, lastLoggedDate, _timeService.Now + extraTime, (int)extraTime.TotalMinutes).ToJust();
        }
    }

    public class TunnelTimeSummary
    {
        public TunnelTimeSummary(DateTime startTime, DateTime lastLoggedTime, DateTime estimatedTimeWhenFinished, int estimatedMinutesToCompletion)
        {
            StartTime = startTime;
            LastLoggedTime = lastLoggedTime;
            EstimatedTimeWhenFinished = estimatedTimeWhenFinished;
            EstimatedMinutesToCompletion = estimatedMinutesToCompletion;
        }

        public DateTime StartTime { get; }

        public DateTime LastLoggedTime { get; }

        public DateTime EstimatedTimeWhenFinished { get; }

        public int EstimatedMinutesToCompletion { get; }
    }
}
