/*
 * Builds the cross-section view of a tunnel at one section number: the scanned profile against the
 * planned contour with overbreak and underbreak areas, holes clipped to a thin slice layer, and
 * MWD values projected into the slice plane. GetSliceHandler.Handle loads the tunnel and resolves
 * its pose at the section. It then feeds that pose to the hole clipping and to one MwdSlice per
 * MwdParameter. The contour part comes from the profile slice provider, and ProfilePolygonFactory
 * merges the scanned profile into the planned contour so AreaDeviationCalculator can compare the
 * two polygons. The remaining types are immutable carriers for the request and the result.
 */
using ValleVex;
using ValleVex.AcMath;
using ValleVex.Extensions;
using ValleVex.Mathematics.Geometry.Primitives;
using ValleVex.Utils;
using Garvobex.Um.Core;
using Garvobex.Um.Core.Mwd;
using Garvobex.Um.Server.Analysis.Tunnels.GetVolumeStatistics;
using MediatR;
using MediatR.Pipeline;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetSlice
{
    /// <summary>
    /// Works in the pose's reference system at the requested section, where the slice is the layer
    /// between Z = 0 and Z = PlateThickness.
    /// </summary>
    public class GetSliceHandler : IGetSliceHandler
    {
        private readonly AnalysisContext _context;
        private readonly IArcSplitter _arcSplitter;
        private readonly IMwdSlicingSettingFactory _mwdSlicingSettingFactory;
        private readonly IProfileSliceProvider _profileSliceProvider;
        /// <summary>
        /// Read once in the constructor; its PlateThickness sets the hole clipping layer and the
        /// thickness of both the profile slice and every MWD slice.
        /// </summary>
        private readonly TunnelSlicingSettings _settings;

        public GetSliceHandler(AnalysisContext context,
                               IArcSplitter arcSplitter,
                               ISettingsProvider settingsProvider,
                               IMwdSlicingSettingFactory mwdSlicingSettingFactory,
                               IProfileSliceProvider profileSliceProvider)
        {
            _context = context;
            _arcSplitter = arcSplitter;
            _mwdSlicingSettingFactory = mwdSlicingSettingFactory;
            _profileSliceProvider = profileSliceProvider;
            _settings = settingsProvider.TunnelSlicingSettings;
        }

        /// <summary>
        /// Returns TunnelNotFound when no tunnel has the id; a failure from GetPose is passed on by
        /// Map, and nothing else is computed.
        /// </summary>
        public async Task<Result<GetSliceResult>> Handle(GetSliceRequest request)
        {
            // SingleOrDefaultAsync returns null when no tunnel matches and throws if more than one
            // does.
            var tunnel = await _context.Tunnels.AsQueryable()
                                               .AsSingleQuery()
                                               .SingleOrDefaultAsync(x => x.Id == request.TunnelId);

            if (tunnel == null)
            {
                return Result<GetSliceResult>.Error(Error.TunnelNotFound);
            }

            return tunnel.TunnelLine.GetPose(request.Section)
                         .Map(tunnelPose =>
                              {
                                  // Every MwdParameter value gets its own hole list from the same
                                  // section window; each list is materialized because it is read
                                  // again below.
                                  var parameterHoles = SuperEnumGenericBase<MwdParameter, int>.GetValues()
                                                                                              .Select(parameter => (parameter, holes: GetMwdHoles(tunnel, request.Section, parameter).ToList()))
                                                                                              .ToList();

                                  // Only the first parameter's holes are clipped, so the clipped
                                  // hole geometry is reported once rather than per parameter.
                                  var clippedMwdHoles = GetMwdHoleIntersections(tunnelPose, parameterHoles.First().holes);

                                  var mwdSlices = parameterHoles.Select(x => CreateMwdSlice(tunnel, request.Section, tunnelPose, x.parameter, x.holes))
                                                                .ToList();

                                  // Three outcomes: a profile with a planned contour gives both
                                  // outlines plus deviation areas, a profile without one gives the
                                  // profile alone, and a failed profile slice gives Nothing with
                                  // all lists empty.
                                  var contourSliceResult = _profileSliceProvider.GetSlice(tunnel, request.Section, _settings.PlateThickness)
                                                                                .Fold(profileSlice => profileSlice.PlannedContour
                                                                                                                  .Fold(plannedContour =>
                                                                                                                        {
                                                                                                                            // The arc-split point list feeds both the deviation
                                                                                                                            // and the returned Planned outline, so the two
                                                                                                                            // always agree.
                                                                                                                            var plannedContourPoints = _arcSplitter.SplitArcs(plannedContour.Points).ToList();
                                                                                                                            var deviation = ComputeDeviation(plannedContourPoints, profileSlice.Profile.ToList(), profileSlice.ScannerPosition);

                                                                                                                            return new ContourSliceResult(plannedContourPoints.ToCoordinate2D(),
                                                                                                                                                          profileSlice.Profile.ToCoordinate2D(),
                                                                                                                                                          deviation.Overbreak,
                                                                                                                                                          deviation.Underbreak);
                                                                                                                        },
                                                                                                                        () => ContourSliceResult.ProfileOnly(profileSlice.Profile.ToCoordinate2D())),
                                                                                                    _ => ContourSliceResult.Nothing);


                                  return new GetSliceResult((double)request.Section, contourSliceResult, clippedMwdHoles, mwdSlices);
                              });
        }

        /// <summary>
        /// Builds the planned polygon, builds the profile polygon against it from the scanner's
        /// viewpoint, and lets AreaDeviationCalculator split the difference into overbreak and
        /// underbreak polygons, which are then turned into coordinate lists.
        /// </summary>
        private static Deviation ComputeDeviation(IReadOnlyList<Point2D> plannedContour,
                                                  IReadOnlyList<Point2D> profile,
                                                  Point2D scannerPosition)

        {
            return Polygon.Create(plannedContour)
                          .Pipe(plannedPolygon =>
                                AreaDeviationCalculator.Calculate(Polygon.Create(plannedContour),
                                                                  ProfilePolygonFactory.Create(profile, plannedPolygon, scannerPosition))
                                                       .Pipe(Deviation.From));
        }

        /// <summary>
        /// Keeps only holes whose Z span overlaps the layer [0, PlateThickness] and trims each one
        /// to that layer. With thickness 1, a hole from Z = -0.5 to Z = 2 is cut where it crosses Z
        /// = 0 and Z = 1. A hole from Z = 1.2 to Z = 3 is dropped.
        /// </summary>
        private IEnumerable<ClippedMwdHole> GetMwdHoleIntersections(TunnelPose tunnelPose, IList<MwdParameterHole> holes)
        {
            var sliceFrontPlane = new AcPlane(new AcPoint(0, 0, 0), AcPoint.UnitVectorZ);
            var sliceBackPlane = new AcPlane(new AcPoint(0, 0, _settings.PlateThickness), AcPoint.UnitVectorZ);

            // Each hole is converted into the pose's reference system and reordered so its start
            // has the lower Z, which lets the filter and the clipping compare each end against
            // just one plane.
            return holes.Select(hole => tunnelPose.ConvertToReferenceSystem(hole.HoleLineInGeoSystem))
                        .Select(OrderPointsAlongTunnelLine)
                        .Where(holeLine => holeLine.EndPoint.Z >= 0 && holeLine.StartPoint.Z <= _settings.PlateThickness)
                        .Select(holeLine =>
                                {
                                    // Only an end lying outside the layer is replaced by the
                                    // line's intersection with the nearer plane; ends inside the
                                    // layer are kept as they are.
                                    var clippedStart = holeLine.StartPoint.Z < 0
                                        ? AcCalculations3D.GetIntersectionPointBetweenRayAndPlane(holeLine.Line, sliceFrontPlane)
                                        : holeLine.StartPoint;

                                    var clippedEnd = holeLine.EndPoint.Z > _settings.PlateThickness
                                        ? AcCalculations3D.GetIntersectionPointBetweenRayAndPlane(holeLine.Line, sliceBackPlane)
                                        : holeLine.EndPoint;

                                    // Swaps the ends back when they were reordered, so the clipped
                                    // hole keeps the direction it had before the Z ordering.
                                    return holeLine.IsReversed
                                               ? new ClippedMwdHole(clippedEnd.ToCoordinate3D(), clippedStart.ToCoordinate3D())
                                               : new ClippedMwdHole(clippedStart.ToCoordinate3D(), clippedEnd.ToCoordinate3D());
                                });

            // When both ends share the same Z, the line is marked reversed and its ends swapped;
            // the swap back above then restores the original order.
            OrderedHoleLine OrderPointsAlongTunnelLine(ReferenceSystemLine holeLine)
            {
                return holeLine.StartPoint.Z >= holeLine.EndPoint.Z
                           ? new OrderedHoleLine(holeLine.EndPoint.ToAcPoint(), holeLine.StartPoint.ToAcPoint(), isReversed: true)
                           : new OrderedHoleLine(holeLine.StartPoint.ToAcPoint(), holeLine.EndPoint.ToAcPoint(), isReversed: false);
            }
        }

        /// <summary>
        /// Fetches holes from 20 sections before to 20 after the requested one; at section 100 that
        /// is the range 80 to 120.
        /// </summary>
        private static IEnumerable<MwdParameterHole> GetMwdHoles(Tunnel tunnel, SectionNumber sectionNumber, MwdParameter parameter)
        {
            return tunnel.GetMwdHoles(parameter,
                                      (double)sectionNumber - 20d,
                                      (double)sectionNumber + 20d)
                         .ToList();
        }

        /// <summary>
        /// Settings are sized from the holes' reference-system bounds when these exist, and
        /// otherwise from the tunnel's MWD slicing settings alone; PlateThickness is then
        /// overwritten so the MWD slice matches the clipping layer.
        /// </summary>
        private MwdSlice CreateMwdSlice(Tunnel tunnel,
                                        SectionNumber sectionNumber,
                                        TunnelPose pose,
                                        MwdParameter parameter,
                                        IList<MwdParameterHole> holes)
        {
            var mwdSlicingSetting = holes.GetReferenceSystemBounds()
                                         .Fold(bounds => _mwdSlicingSettingFactory.Create(bounds, tunnel.MwdSlicingSettings),
                                               () => _mwdSlicingSettingFactory.Create(tunnel.MwdSlicingSettings));

            mwdSlicingSetting.PlateThickness = _settings.PlateThickness;

            var sliceFactory = new MwdSliceFactory(mwdSlicingSetting);

            // Each value is converted into the pose's reference system and projected onto its XY
            // plane, dropping Z so the value sits in the 2D slice view; the sequence is deferred
            // until enumerated.
            var values = sliceFactory.CreateSlice(holes, tunnel.TunnelLine, sectionNumber)
                                     .Select(mwdValue => new ProjectedMwdValue(pose.ConvertToReferenceSystem(mwdValue.Position)
                                                                                   .ProjectOnXYPlane()
                                                                                   .ToCoordinate2D(),
                                                                               mwdValue.Value));

            // ValueRadius is half the preferred box size, so a box size of 0.5 gives a radius of
            // 0.25.
            return new MwdSlice(parameter.Index, mwdSlicingSetting.PreferredBoxSize / 2, values);
        }

        /// <summary>
        /// A hole line whose start has the lower Z, with IsReversed recording whether the ends were
        /// swapped from their original order.
        /// </summary>
        private class OrderedHoleLine
        {
            public OrderedHoleLine(AcPoint startPoint, AcPoint endPoint, bool isReversed)
            {
                StartPoint = startPoint;
                EndPoint = endPoint;
                IsReversed = isReversed;
            }

            /// <summary>
            /// Builds a new AcLine on every read.
            /// </summary>
            public AcLine Line => new AcLine(StartPoint, EndPoint);
            public AcPoint StartPoint { get; }
            public AcPoint EndPoint { get; }
            public bool IsReversed { get; }
        }

        /// <summary>
        /// Overbreak and underbreak areas, each held as a sequence of polygon vertex lists.
        /// </summary>
        private class Deviation
        {
            public static Deviation Empty()
            {
                return new Deviation(new List<IEnumerable<Coordinate2D>>(), new List<IEnumerable<Coordinate2D>>());
            }

            /// <summary>
            /// Converts every overbreak and underbreak polygon to its vertex coordinates; the
            /// Select calls are deferred until enumerated.
            /// </summary>
            public static Deviation From(AreaDeviation areaDeviation)
            {
                return new Deviation(areaDeviation.Overbreak.Select(ToCoordinates),
                                     areaDeviation.Underbreak.Select(ToCoordinates));
            }

            private static IEnumerable<Coordinate2D> ToCoordinates(Polygon polygon)
            {
                return polygon.Vertices.Select(v => v.ToCoordinate2D());
            }

            private Deviation(IEnumerable<IEnumerable<Coordinate2D>> overbreak, IEnumerable<IEnumerable<Coordinate2D>> underbreak)
            {
                Overbreak = overbreak;
                Underbreak = underbreak;
            }

            public IEnumerable<IEnumerable<Coordinate2D>> Overbreak { get; }
            public IEnumerable<IEnumerable<Coordinate2D>> Underbreak { get; }
        }
    }

    /// <summary>
    /// Identifies the tunnel by id and gives the section to cut.
    /// </summary>
    public class GetSliceRequest
    {
        public GetSliceRequest(Guid tunnelId, SectionNumber section)
        {
            TunnelId = tunnelId;
            Section = section;
        }

        public Guid TunnelId { get; }
        public SectionNumber Section { get; }
    }

    /// <summary>
    /// Nothing and ProfileOnly fill the missing parts with empty lists rather than null, so callers
    /// can read all four properties.
    /// </summary>
    public class ContourSliceResult
    {
        /// <summary>
        /// A new instance is created on each access.
        /// </summary>
        public static ContourSliceResult Nothing => new ContourSliceResult(new List<Coordinate2D>(),
                                                                           new List<Coordinate2D>(),
                                                                           new List<IEnumerable<Coordinate2D>>(),
                                                                           new List<IEnumerable<Coordinate2D>>());

        public static ContourSliceResult ProfileOnly(IEnumerable<Coordinate2D> profile)
        {
            return new ContourSliceResult(new List<Coordinate2D>(),
                                          profile,
                                          new List<IEnumerable<Coordinate2D>>(),
                                          new List<IEnumerable<Coordinate2D>>());
        }

        public ContourSliceResult(IEnumerable<Coordinate2D> planned,
                                  IEnumerable<Coordinate2D> profile,
                                  IEnumerable<IEnumerable<Coordinate2D>> overbreak,
                                  IEnumerable<IEnumerable<Coordinate2D>> underbreak)
        {
            Planned = planned;
            Profile = profile;
            Overbreak = overbreak;
            Underbreak = underbreak;
        }

        public IEnumerable<Coordinate2D> Planned { get; }

        public IEnumerable<Coordinate2D> Profile { get; }

        public IEnumerable<IEnumerable<Coordinate2D>> Overbreak { get; }

        public IEnumerable<IEnumerable<Coordinate2D>> Underbreak { get; }
    }

    /// <summary>
    /// ClippedMwdHoles is a deferred query and is evaluated each time it is enumerated.
    /// </summary>
    public class GetSliceResult
    {
        public GetSliceResult(double section,
                              ContourSliceResult contourSliceResult,
                              IEnumerable<ClippedMwdHole> clippedMwdHoles,
                              IEnumerable<MwdSlice> mwdSlices)
        {
            Section = section;
            ContourSliceResult = contourSliceResult;
            ClippedMwdHoles = clippedMwdHoles;
            MwdSlices = mwdSlices;
        }

        public double Section { get; }
        public ContourSliceResult ContourSliceResult { get; }
        public IEnumerable<ClippedMwdHole> ClippedMwdHoles { get; }
        public IEnumerable<MwdSlice> MwdSlices { get; }
    }

    public class MwdSlice
    {
        public MwdSlice(int parameterIndex, double valueRadius, IEnumerable<ProjectedMwdValue> values)
        {
            ParameterIndex = parameterIndex;
            ValueRadius = valueRadius;
            Values = values;
        }

        public int ParameterIndex { get; }
        public double ValueRadius { get; }
        public IEnumerable<ProjectedMwdValue> Values { get; }
    }

    /// <summary>
    /// Turns a scanned profile into a closed polygon to compare with the planned contour, using the
    /// scanner position to find where the profile meets the contour.
    /// </summary>
    public static class ProfilePolygonFactory
    {
        /// <summary>
        /// With a planned contour, the profile replaces the part of the contour it covers; without
        /// one, the profile is closed through the scanner position.
        /// </summary>
        public static Maybe<Polygon> Create(IReadOnlyList<Point2D> profile, Maybe<Polygon> plannedContour, Point2D scannerPosition)
        {
            return plannedContour
                   .Fold(contour => Create(profile,
                                           contour,
                                           scannerPosition),
                         () => Create(profile, scannerPosition));
        }

        /// <summary>
        /// An empty profile yields the planned contour itself, so both compared polygons are the
        /// same.
        /// </summary>
        private static Maybe<Polygon> Create(IReadOnlyList<Point2D> profile,
                                             Polygon plannedContour,
                                             Point2D scannerPosition)
        {
            if (profile.IsEmpty())
            {
                return plannedContour.ToJust();
            }

            // The scanner position is removed from the profile points, so it cannot become the
            // first or last point used for the rays.
            var points = profile.Except(p => p == scannerPosition)
                                .ToList();

            // Rays from the scanner through the first and last profile points find the contour
            // edges where the profile starts and ends.
            var (firstProfileIntersection, firstIntersectionBreakingLine) = FirstIntersectionOnPlannedContour(points.First());
            var (lastProfileIntersection, lastIntersectionBreakingLine) = FirstIntersectionOnPlannedContour(points.Last());

            // Vertices before the first hit edge's second vertex are kept, as are those after the
            // last hit edge's first vertex. If a vertex is not found, IndexOf gives -1, so nothing
            // is kept before and every vertex is kept after.
            var firstBreakPointIndex = plannedContour.Vertices.IndexOf(firstIntersectionBreakingLine.Point2);
            var lastBreakPointIndex = plannedContour.Vertices.IndexOf(lastIntersectionBreakingLine.Point1);

            var plannedContourBeforeProfile = plannedContour.Vertices.Where((vertex, index) => index < firstBreakPointIndex);
            var plannedContourAfterProfile = plannedContour.Vertices.Where((vertex, index) => index > lastBreakPointIndex);

            // Order: planned vertices up to the first edge, the first intersection, the profile
            // points, the last intersection, then the planned vertices from the last edge on.
            IEnumerable<Point2D> combinedProfile = plannedContourBeforeProfile.Concat(firstProfileIntersection.AsList())
                                                                              .Concat(points)
                                                                              .Concat(lastProfileIntersection.AsList())
                                                                              .Concat(plannedContourAfterProfile);

            return Polygon.Create(combinedProfile.ToList());

            (Point2D, Line2D) FirstIntersectionOnPlannedContour(Point2D scanPoint)
            {
                // The scan line runs from the scanner toward the scan point.
                var scanLine = new Line2D(scannerPosition, scanPoint);

                // Duplicate intersection points are merged, and exactly one of them must pass
                // IsAbove or Single throws. When no infinite line can be made from the scan line,
                // an exception is thrown.
                return InfiniteLine2D.Create(scanLine)
                                     .Fold(scanRay => plannedContour.GetIntersections(scanRay)
                                                                    .Distinct(intersection => intersection.Item1)
                                                                    .Single(intersection => IsAbove(intersection.Item1, scanLine)),
                                           () => throw new Exception("Scanner position cannot be outside planned contour"));
            }
        }

        /// <summary>
        /// Appends the scanner position as the last vertex, which closes the profile into a
        /// polygon.
        /// </summary>
        private static Maybe<Polygon> Create(IEnumerable<Point2D> profile, Point2D scannerPosition)
        {
            return profile.Concat(scannerPosition.AsList())
                          .ToList()
                          .Pipe(Polygon.Create);
        }

        /// <summary>
        /// Linear search by IEquatable equality; returns the index of the first match, or -1 when
        /// there is none.
        /// </summary>
        private static int IndexOf<TSource>(this IEnumerable<TSource> list, TSource value) where TSource : IEquatable<TSource>
        {
            var index = 0;

            foreach (var item in list)
            {
                if (item.Equals(value))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// Places a frame at the line's first point, oriented by the line's direction, and reports
        /// whether the point has a positive X in that frame.
        /// </summary>
        internal static bool IsAbove(Point2D point, Line2D line)
        {
            var transform = ReferenceSystemTransformFactory.CreateTransform(line.Point1, line.Point2 - line.Point1);
            var transformedPoint = transform(point);
            return transformedPoint.X > 0;
        }
    }

    /// <summary>
    /// One MWD value at its 2D position in the slice plane.
    /// </summary>
    public class ProjectedMwdValue
    {
        public ProjectedMwdValue(Coordinate2D position, double value)
        {
            Position = position;
            Value = value;
        }

        public Coordinate2D Position { get; }
        public double Value { get; }
    }
}
