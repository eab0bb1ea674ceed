/*
 * Builds a flat, ordered 2D profile slice of a tunnel starting at a given section. GetSlice takes
 * the tunnel pose at the section, collects profile points from section to section + sliceWidth,
 * converts them into the pose's reference system and projects them onto the XY plane. If a contour
 * line exists at the section, each point is projected onto it and points lying too far from their
 * projection are dropped using the configured limits; otherwise every point is kept. The scanner
 * position is estimated as the centre of the bounding box of the contour points, or of the profile
 * points when there is no contour, and the points are sorted by angle around it. A failed pose
 * lookup passes through Map as the failed result.
 */
using ValleVex;
using ValleVex.AcMath;
using ValleVex.Mathematics.Geometry.Primitives;
using Garvobex.Um.Server.Analysis.Tunnels.GetSlice;
using Garvobex.Um.Server.Analysis.Tunnels.GetVolumeStatistics;
using System;
using System.Collections.Generic;
using System.Linq;
using static ValleVex.CommonExtensions;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class ProfileSliceProvider : IProfileSliceProvider
    {
        /// <summary>
        /// Outlier limits are read once, when the provider is constructed.
        /// </summary>
        private readonly TunnelSlicingSettings _settings;

        public ProfileSliceProvider(ISettingsProvider settingsProvider)
        {
            _settings = settingsProvider.TunnelSlicingSettings;
        }

        public Result<ProfileSlice> GetSlice(Tunnel tunnel, SectionNumber section, double sliceWidth)
        {
            var tunnelPoseResult = tunnel.TunnelLine.GetPose(section);

            return tunnelPoseResult.Map(tunnelPose => tunnel.GetProfilePoints(section, new SectionNumber((double)section + sliceWidth))
                                                            .Select(tunnelPose.ConvertToReferenceSystem)
                                                            .Select(p => p.ProjectOnXYPlane())
                                                            .Pipe(points => tunnel.GetContourLine((double)section).Fold(contour =>
                                                                                                                 {
                                                                                                                     // The distance test uses the projection, but the
                                                                                                                     // slice keeps the original, unprojected point.
                                                                                                                     var profilePoints = points.Select(contour.Project)
                                                                                                                                               .Where(IsNotOutlier)
                                                                                                                                               .Select(p => p.OriginalPoint);
                                                                                                                     return (contour: contour.ToJust(), points: profilePoints);
                                                                                                                 },
                                                                                                                 () => (contour: Maybe<ContourLine>.Nothing, points: points)))
                                                            .Pipe(x =>
                                                            {
                                                                // Materialized once because the list may serve both
                                                                // as the fallback input for the scanner position and
                                                                // as the input to Order.
                                                                var profile = x.points.ToList();

                                                                // Contour points take precedence for estimating the
                                                                // centre; the filtered profile points are used only
                                                                // when there is no contour.
                                                                var scannerPosition = GetEstimatedScannerPosition(x.contour.Fold(c => c.Points.Select(p => new Point2D(p.X, p.Y)).ToList(), 
                                                                                                                                   () => profile));
 
                                                                return new ProfileSlice(x.contour,
                                                                                        Order(profile, scannerPosition),
                                                                                        scannerPosition.ToPoint2D());
                                                            }));
        }

        private bool IsNotOutlier(ContourProjection profileProjection)
        {
            // Distance from the point to where it lands on the contour.
            var distance = profileProjection.ProjectedPoint.DistanceTo(profileProjection.OriginalPoint);

            // Points inside and outside the contour have separate limits, and the comparison is
            // strict, so a distance equal to the limit counts as an outlier.
            return profileProjection.IsOriginalPointInside
                       ? distance < _settings.MaxDistanceInsideContour
                       : distance < _settings.MaxDistanceOutSideContour;
        }

        private static IEnumerable<Point2D> Order(IEnumerable<Point2D> contourPoints, AcPoint scannerPosition)
        {
            // The key 2π minus the angle puts larger angles first: angles 0.5 and 1.0 give keys of
            // about 5.78 and 5.28, so the 1.0 point comes first.
            return contourPoints.OrderBy(x => 2 * Math.PI - (x.ToAcPoint() - scannerPosition).GetAngleInXYplane());
        }

        private static AcPoint GetEstimatedScannerPosition(IList<Point2D> contourPoints)
        {
            // (X + X + Width) / 2 is X + Width / 2, the box centre: location (2, 4), width 6 and
            // height 2 give (5, 5). With no bounds the origin is used.
            return contourPoints.GetBounds().Fold(bounds => new AcPoint(bounds.Location.X + bounds.Location.X + bounds.Width, bounds.Location.Y + bounds.Location.Y + bounds.Height) / 2,
                                                          () => new AcPoint(0, 0));
        }
    }
}
