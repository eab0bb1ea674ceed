/*
 * Computes planned, profiled, overbreak and underbreak volumes for the stretch of a tunnel between
 * two section numbers. The handler checks that the stretch lies within the tunnel and walks it in
 * plates of the configured thickness. For each plate it asks the slice provider for the planned
 * contour and scanned profile, then turns them into polygons. Each volume is the sum of a
 * per-plate area times that plate's width. Overbreak and underbreak are also given as percentages
 * of the planned volume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValleVex;
using ValleVex.Mathematics.Geometry.Primitives;
using Garvobex.Um.Core;
using Garvobex.Um.Server.Analysis.Tunnels.GetSlice;
using Microsoft.EntityFrameworkCore;
using Range = Garvobex.Um.Core.Range;
using SectionNumber = Garvobex.Um.Server.SectionNumber;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetVolumeStatistics
{
    public class GetVolumeStatisticsHandler : IGetVolumeStatisticsHandler
    {
        private readonly AnalysisContext _context;
        private readonly IProfileSliceProvider _sliceProvider;
        private readonly TunnelSlicingSettings _settings;
        private readonly IArcSplitter _arcSplitter;

        public GetVolumeStatisticsHandler(
            AnalysisContext context,
            ISettingsProvider settingsProvider,
            IProfileSliceProvider sliceProvider,
            IArcSplitter arcSplitter)
        {
            _context        = context;
            _sliceProvider  = sliceProvider;
            _arcSplitter    = arcSplitter;
            _settings       = settingsProvider.TunnelSlicingSettings;
        }

        public async Task<Result<GetVolumeStatisticsResult>> Handle(GetVolumeStatisticsRequest request)
        {
            var tunnel = await _context.Tunnels.AsQueryable()
                .SingleOrDefaultAsync(x => x.Id == request.TunnelId);

            if (tunnel is null)
                return Result<GetVolumeStatisticsResult>.Error(Error.TunnelNotFound);

            // Sections may arrive in either order and are sorted so the plate loop runs forward.
            // Equal sections yield no plates, and every volume is then zero.
            var (startSec, endSec) = request.StartSection < request.EndSection ?
                (request.StartSection, request.EndSection) : (request.EndSection, request.StartSection);
            // Both ends are inclusive, so a request for exactly the tunnel's start and end
            // sections passes the check below.
            var sliceBounds = new Range(MinLimit.Inclusive(tunnel.StartSection),
                MaxLimit.Inclusive(tunnel.EndSection));

            if (!sliceBounds.Contains(startSec) || !sliceBounds.Contains(endSec))
                return Result<GetVolumeStatisticsResult>.Error(Error.SectionOutOfTunnelBounds);

            var profileSlices = GetProfileSlices(tunnel, startSec, endSec).ToList();

            var slices = profileSlices.Select(CreatePolygons).ToList();

            // Plates whose planned contour did not yield a polygon are skipped and add nothing to
            // the planned volume.
            var plannedVolume = slices
                .Choose(x => x.Planned.Map(contour => (x.Width, contour.Area)))
                .Pipe(ComputeVolume);

            var volumeDeviation = ComputeVolumeDeviation(slices);

            // A planned volume of exactly zero, as with no plates or no planned polygons, reports
            // 0 percent instead of dividing by zero. For example, a planned volume of 200 with an
            // overbreak of 10 gives 5 percent.
            var (overbreakPercentage, underbreakPercentage) = !plannedVolume.Equals(0d)
                ? (100 * volumeDeviation.Overbreak / plannedVolume, 100 * volumeDeviation.Underbreak / plannedVolume)
                : (0d, 0d);

            var result = new GetVolumeStatisticsResult(
                volumeDeviation.Profiled,
                plannedVolume,
                volumeDeviation.Overbreak,
                volumeDeviation.Underbreak,
                overbreakPercentage,
                underbreakPercentage);

            return Result.Ok(result);
        }

        /// <summary>
        /// Builds a profile polygon for each plate from its scanned points, planned polygon and
        /// scanner position. It then integrates overbreak and underbreak areas over every plate,
        /// while the profiled volume counts only plates where a profile polygon could be built.
        /// </summary>
        private static VolumeDeviation ComputeVolumeDeviation(IEnumerable<Slice> slices)
        {
            var polygons = slices
                .Select(slice => (
                    Planned: slice.Planned,
                    Profile: ProfilePolygonFactory.Create(slice.Profile, slice.Planned, slice.ScannerPosition),
                    Width: slice.Width))
                .ToList();

            var deviations = polygons
                .Select(slice => (
                    Width: slice.Width,
                    Deviation: AreaDeviationCalculator.Calculate(slice.Planned, slice.Profile)))
                .ToList();

            var overbreak = deviations
                .Select(x => (x.Width, x.Deviation.OverbreakArea))
                .Pipe(ComputeVolume);

            var underbreak = deviations
                .Select(x => (x.Width, x.Deviation.UnderbreakArea))
                .Pipe(ComputeVolume);

            var profiled = polygons
                .Choose(x => x.Profile.Map(profile => (x.Width, profile.Area)))
                .Pipe(ComputeVolume);

            return new VolumeDeviation(overbreak, underbreak, profiled);
        }

        /// <summary>
        /// Plates start at startSection and step by PlateThickness while still below endSection,
        /// and the last plate is cut to the remaining length. For example, sections 10 to 12.5 with
        /// thickness 1 give plates at 10, 11 and 12 with widths 1, 1 and 0.5.
        /// </summary>
        private IEnumerable<ProfileSliceAndWidth> GetProfileSlices(
            Tunnel tunnel,
            double startSection,
            double endSection)
        {
            IEnumerable<Result<ProfileSliceAndWidth>> GetSlices()
            {
                for (var i = startSection; i < endSection; i += _settings.PlateThickness)
                {
                    var sectionNumber = new SectionNumber(i);

                    // The provider is always asked for a full plate thickness; only the width used
                    // for the volume is shortened.
                    yield return _sliceProvider
                        .GetSlice(tunnel, sectionNumber, _settings.PlateThickness)
                        .Map(slice =>
                            new ProfileSliceAndWidth(slice,
                                Math.Min(endSection - sectionNumber, _settings.PlateThickness)
                            ));
                }
            }

            // Plates whose slice could not be obtained are dropped, so gaps in the data lower the
            // computed volumes instead of failing the request.
            return GetSlices()
                .Choose(x => x.Fold(result => result.ToJust(), _ => Maybe<ProfileSliceAndWidth>.Nothing));
        }

        private Slice CreatePolygons(ProfileSliceAndWidth profileSliceAndWidth)
        {
            var profileSlice = profileSliceAndWidth.ProfileSlice;

            // Arcs in the planned contour are split into points before the polygon is built. A
            // missing contour or a failed polygon leaves Planned empty.
            var planned = profileSlice
                .PlannedContour
                .Bind(contour => Polygon.Create(_arcSplitter.SplitArcs(contour.Points).ToList()));

            return new Slice(
                planned,
                profileSlice.Profile.ToList(),
                profileSlice.ScannerPosition,
                profileSliceAndWidth.Width);
        }

        /// <summary>
        /// Treats each plate as a prism, area times width. With areas 4 and 6 and widths 1 and 0.5,
        /// the result is 4 + 3 = 7.
        /// </summary>
        private static double ComputeVolume(IEnumerable<(double Width, double Area)> areaResults)
        {
            return areaResults.Select(x => x.Area * x.Width).Sum();
        }

        private class ProfileSliceAndWidth
        {
            public ProfileSliceAndWidth(ProfileSlice profileSlice, double width)
            {
                ProfileSlice = profileSlice;
                Width        = width;
            }

            public ProfileSlice ProfileSlice { get; }

            public double Width { get; }
        }

        private class Slice
        {
            public Slice(
                Maybe<Polygon> planned,
                IReadOnlyList<Point2D> profile,
                Point2D        scannerPosition,
                double         width)
            {
                Planned         = planned;
                Profile         = profile;
                ScannerPosition = scannerPosition;
                Width           = width;
            }

            public Maybe<Polygon> Planned { get; }

            public IReadOnlyList<Point2D> Profile { get; }

            public Point2D ScannerPosition { get; }

            public double Width { get; }
        }

        private class VolumeDeviation
        {
            public VolumeDeviation(double overbreak, double underbreak, double profiled)
            {
                Overbreak  = overbreak;
                Underbreak = underbreak;
                Profiled   = profiled;
            }

            public double Overbreak { get; }

            public double Underbreak { get; }

            public double Profiled { get; }
        }
    }
}
