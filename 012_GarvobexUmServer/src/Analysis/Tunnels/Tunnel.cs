/*
 * Tunnel is an aggregate that collects a tunnel's sections, contours, centre-line coordinates,
 * drill rounds, MWD rounds and profile scans, and derives statistics and geometry from them. The
 * centre line (TunnelLine) is built from the ordered coordinates and cached until a coordinate is
 * added. Profile scans and positions of planned holes are converted between geo and per-round or
 * per-pose reference systems using that line or each round's rotation and translation. AddRound
 * and AddProfileScan reject duplicates with an error Result and raise a domain event on success.
 */
using ValleVex;
using ValleVex.AcMath;
using ValleVex.Extensions;
using Garvobex.Um.Core;
using Garvobex.Um.Server.Analysis.Events;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class Tunnel : AggregateRoot
    {
        public Tunnel(Guid id, string name) : this(id, name, new SectionNumber(0.0)) { }

        public Tunnel(Guid id, string name, SectionNumber startSection) : base(id)
        {
            Name = name;
            StartSection = startSection;
            _tunnelLine = new CachedValue<AnalysisTunnelLine>(CreateTunnelLine);
        }

        /// <summary>
        /// The section is created even without a contour; only when the Maybe holds one is it
        /// assigned to the section and stored in Contours.
        /// </summary>
        public void AddSection(double depth, double camber, Maybe<Contour> contour)
        {
            var section = new Section(depth, camber);
            contour.OnJust(c =>
            {
                section.Assign(c);
                Contours.Add(c);
            });
            Sections.Add(section);
        }

        public void AddCoordinate(double x, double y, double z)
        {
            // Count before the add becomes the new coordinate's order, so coordinates are numbered
            // 0, 1, 2… in insertion order.
            var order = Coordinates.Count;
            Coordinates.Add(new TunnelCoordinate(x, y, z, order));

            // CreateTunnelLine builds the cached line from Coordinates, so the cache is
            // invalidated after every new coordinate.
            _tunnelLine.Invalidate();
        }

        public Result<Unit> AddRound(Round round)
        {
            // A round whose identifier matches an existing one is rejected; nothing is added and
            // no event is raised.
            if (Rounds.Any(r => r.GetIdentifier() == round.GetIdentifier()))
            {
                return Result<Unit>.Error(Error.RoundAlreadyExists);
            }
            _rounds.Add(round);
            AddDomainEvent(new RoundCreatedEvent(Id));

            return Result<Unit>.Ok(Unit.Value);
        }

        public Result<Unit> AddProfileScan(ProfileScan profileScan)
        {
            // Duplicates are detected by element-wise comparison of DataHash, not by Id.
            if (ProfileScans.Any(x => x.DataHash.SequenceEqual(profileScan.DataHash)))
            {
                return Result<Unit>.Error(Error.ProfileScanAlreadyExists);
            }

            ProfileScans.Add(profileScan);
            AddDomainEvent(new ProfileScanCreatedEvent(Id, profileScan.Id));

            return Result<Unit>.Ok(Unit.Value);
        }

        public Result<Unit> AddProfileScan(IReadOnlyCollection<(GeoSystemCoordinate, ValleVex.ManagerUtils.AcColor)> profileScanPoints, DateTime navigationDate)
        {
            // The pose is chosen from the first point only and then used for every point; First
            // throws if the collection is empty.
            var closestPoint = profileScanPoints.Select(x => x.Item1).First();
            var pose = TunnelLine.GetPoseClosestTo(closestPoint);
            var (rotationMatrix, translationVector) = pose.GetTransformation();

            var referenceSystemPoints = profileScanPoints.Select(x => (pose.ConvertToReferenceSystem(x.Item1), x.Item2));

            // Points are stored in the pose's reference system, while the bounds are taken from
            // the original geo points.
            var profileScan = new ProfileScan(rotationMatrix, translationVector, referenceSystemPoints.ToList(), pose.Section, profileScanPoints.Select(p => p.Item1).ToList().GetBounds(), navigationDate);

            // Delegating to the other overload applies the same duplicate check and event.
            return AddProfileScan(profileScan);
        }

        public void AddMwdRound(BoomerMwdRound round)
        {
            BoomerMwdRounds.Add(round);
        }

        public void AddMwdRound(SimbaMwdRound round)
        {
            SimbaMwdRounds.Add(round);
        }

        public virtual IReadOnlyList<Round> Rounds => _rounds;
        
        public string Name { get; private set; }

        public virtual SectionNumber StartSection { get; private set; }
        public SectionNumber EndSection => TunnelLine.EndSection;
        /// <summary>
        /// For example StartSection 100 and EndSection 350 give a Length of 250.
        /// </summary>
        public double Length => EndSection - StartSection;

        /// <summary>
        /// The runtime type of parameter selects the rig's round list; both section limits are
        /// inclusive and any other type throws.
        /// </summary>
        public IEnumerable<MwdParameterHole> GetMwdHoles(MwdParameter parameter, double fromSection, double toSection)
        {
            switch (parameter)
            {
                case BoomerMwdParameter boomerParameter:
                    return BoomerMwdRounds
                        .Where(round => fromSection <= round.SectionNumber && round.SectionNumber <= toSection)
                        .SelectMany(round => round.GetParameterHoles(boomerParameter));

                case SimbaMwdParameter simbaParameter:
                    return SimbaMwdRounds
                        .Where(round => fromSection <= round.SectionNumber && round.SectionNumber <= toSection)
                        .SelectMany(round => round.GetParameterHoles(simbaParameter));

                default:
                    throw new InvalidOperationException("Unknown mwd parameter rig type");
            }
        }

        public AnalysisTunnelLine TunnelLine => _tunnelLine.Value;

        /// <summary>
        /// Recomputed on each access, so every call returns a new list.
        /// </summary>
        public IReadOnlyList<DrilledRoundInReferenceSystem> DrilledRoundsInReferenceSystem => Rounds.Select(round => new DrilledRoundInReferenceSystem(round.SectionNumber, round.DrilledHoles, round.RotationMatrix, round.TranslationVector)).ToList();

        /// <summary>
        /// Each planned hole's start and end are moved into the geo system with its own round's
        /// rotation and translation.
        /// </summary>
        public IReadOnlyList<PlannedHoleInGeoSystem> PlannedHoles => Rounds.SelectMany(round => round.PlannedHoles.Select(h => new PlannedHoleInGeoSystem(h.StartPoint.TransformToGeoSystem(round.RotationMatrix, round.TranslationVector), h.EndPoint.TransformToGeoSystem(round.RotationMatrix, round.TranslationVector)))).ToList();

        public double GetTotalDrilledMeters(HoleTypeCategory category) => Rounds.Sum(round => round.GetMetersDrilledPerCategory(category));

        public TimeSpan GetTotalDrilledTime(HoleTypeCategory category) => Rounds.Select(round => round.GetNetDrillTimeForCategory(category)).Aggregate(TimeSpan.Zero, (total, duration) => total + duration);

        public int GetNumberOfDrilledHoles(HoleTypeCategory category) => Rounds.Sum(round => round.DrilledHoles.Count(hole => hole.Category == category));

        public double NetDrillTimeInMinutes => Rounds.Sum(round => round.NetDrillTime.TotalMinutes);

        public double RoundDurationInMinutes => Rounds.Sum(round => round.Duration.TotalMinutes);

        /// <summary>
        /// Rounds are ordered by average blast-hole start section and taken two at a time; a window
        /// is kept only if its first round has at least one bolt hole. Booms are counted over all
        /// of that round's holes, length is the absolute section gap, and the minutes value is
        /// Nothing when either start log date equals Round.InvalidLogDate or the difference is not
        /// positive.
        /// </summary>
        public IEnumerable<(int numberOfBooms, double length, Maybe<double> averagePull)> RoundAggregates() => from rounds in Rounds.OrderBy(r => r.GetAverageDrilledBlastHolesStartSection()).Windowed(2)
                                                                                                                              let holes = rounds.First().DrilledHoles
                                                                                                                              where !holes.All(h => h.Category != HoleTypeCategory.Bolt)
                                                                                                                              let numberOfBooms = holes.Select(h => h.BoomIndex).Distinct().Count()
                                                                                                                              let sectionDistance = rounds.Second().GetAverageDrilledBlastHolesStartSection() - rounds.First().GetAverageDrilledBlastHolesStartSection()
                                                                                                                              let minutesPerSection = (rounds.Second().StartLogDate - rounds.First().StartLogDate).TotalMinutes
                                                                                                                                    .ToMaybeWhen(rounds.First().StartLogDate != Round.InvalidLogDate && rounds.Second().StartLogDate != Round.InvalidLogDate)
                                                                                                                                    .Bind(c => c.ToMaybeWhen(c > 0))
                                                                                                                              select (numberOfBooms, Math.Abs(sectionDistance), minutesPerSection);

        public Maybe<double> GetAverageRoundCycleTimeInMinutes()
        {
            // At least two rounds are needed to form a gap between start times.
            if (Rounds.Count < 2)
            {
                return Maybe<double>.Nothing;
            }

            // Start log dates are sorted and the gaps in each two-date window are averaged; starts
            // at 08:00 and 10:00 give 120.
            return Maybe<double>.Just(Rounds.Select(x => x.StartLogDate).OrderBy(d => d).Windowed(2).Average(x => (x.Second() - x.First()).TotalMinutes));
        }

        public Maybe<DateTime> StartTime => Rounds.MinOrNothing(round => round.StartLogDate);
        public Maybe<DateTime> LastLoggedTime => Rounds.MaxOrNothing(round => round.EndLogDate);

        /// <summary>
        /// Sequence numbers, not list position, set the order of points along the line.
        /// </summary>
        private AnalysisTunnelLine CreateTunnelLine() => new AnalysisTunnelLine(StartSection, Coordinates.OrderBy(coordinate => coordinate.SequenceNumber).Select(coordinate => new GeoSystemCoordinate(coordinate.X, coordinate.Y, coordinate.Z)).ToList());

        /// <summary>
        /// Returns scan points lying within half the interval's width of the plane through the
        /// mid-section pose; if no pose is found for the mid-section, the result is empty.
        /// </summary>
        public IEnumerable<GeoSystemCoordinate> GetProfilePoints(SectionNumber startSection, SectionNumber endSection)
        {
            // For sections 100 to 110 the mid-section is 105 and the half width is 5.
            var sectionWithHalfInterval = new SectionNumber((startSection + endSection) / 2.0);
            Result<TunnelPose> poseAtMidSection = TunnelLine.GetPose(sectionWithHalfInterval);

            return poseAtMidSection.Fold(
                midSectionPose =>
                {
                    var halfIntervalWidth = (endSection - startSection) / 2.0;
                    return ProfileScans
                        .Where(scan => startSection - 20 < scan.SectionNumber && scan.SectionNumber < endSection + 20)
                        .SelectMany(scan => scan.Points)
                        .Select(x => x.Item1)
                        .Where(p =>
                        {
                            var point = p.ToAcPoint();
                            var pointProjectedToTunnelPlane = AcCalculations3D.ProjectPointToPlane(midSectionPose.Position.ToAcPoint(), midSectionPose.Direction, point);
                            return AcCalculations3D.GetDistance(pointProjectedToTunnelPlane, point) <= halfIntervalWidth;
                        })
                        .Distinct();
                },
                _ => Enumerable.Empty<GeoSystemCoordinate>());
        }

        /// <summary>
        /// Source of the cached tunnel line; each entry carries its insertion order.
        /// </summary>
        protected internal virtual IList<TunnelCoordinate> Coordinates { get; set; } = new List<TunnelCoordinate>();
        protected virtual IList<Contour> Contours { get; private set; } = new List<Contour>();
        protected internal virtual IList<BoomerMwdRound> BoomerMwdRounds { get; private set; } = new List<BoomerMwdRound>();
        protected internal virtual IList<SimbaMwdRound> SimbaMwdRounds { get; private set; } = new List<SimbaMwdRound>();
        public virtual IList<ProfileScan> ProfileScans { get; private set; } = new List<ProfileScan>();
        public virtual IList<Section> Sections { get; private set; } = new List<Section>();
        public virtual TunnelMwdSlicingSettings MwdSlicingSettings { get; set; } = new TunnelMwdSlicingSettings();

        /// <summary>
        /// Backing list of Rounds; AddRound is the only code here that appends to it.
        /// </summary>
        private readonly List<Round> _rounds = new List<Round>();

        /// <summary>
        /// Lazily holds the line built by CreateTunnelLine; cleared by AddCoordinate.
        /// </summary>
        private readonly CachedValue<AnalysisTunnelLine> _tunnelLine;
    }
}
