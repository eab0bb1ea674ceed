/*
 * Estimates how much of a tunnel has been drilled, as the section distance covered by drilled
 * rounds divided by the tunnel length. The tunnel's direction decides whether coverage is measured
 * from StartSection to the furthest round or from the nearest round to EndSection.
 */
using ValleVex;
using ValleVex.AcMath;
using ValleVex.Extensions;
using System.Linq;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class TunnelCompletionEstimator : ITunnelCompletionEstimator
    {
        /// <summary>
        /// Example with start 0 and end 200: rounds at 20, 60 and 90 give 90/200 = 0.45 in the
        /// positive direction, or (200 − 20)/200 = 0.9 in the negative direction.
        /// </summary>
        public double GetFractionOfTunnelDrilled(Tunnel tunnel)
        {
            var roundStartSections = tunnel.DrilledRoundsInReferenceSystem.Select(x => x.SectionNumber.Value)
                .Where(x => tunnel.StartSection <= x && x <= tunnel.EndSection)
                .OrderBy(x => x)
                .Select(x => x)
                .ToList();

            if (roundStartSections.IsEmpty())
            {
                return 0;
            }

            var sectionLength = IsTunnelDirectionPositive(tunnel)
                ? roundStartSections.Last() - tunnel.StartSection
                : tunnel.EndSection - roundStartSections.First();

            return sectionLength / tunnel.Length;
        }

        /// <summary>
        /// The first non-bolt hole of any round decides the direction; with no such hole the
        /// direction is taken as positive.
        /// </summary>
        private static bool IsTunnelDirectionPositive(Tunnel tunnel)
        {
            return tunnel.DrilledRoundsInReferenceSystem
                .SelectMany(round => round.Holes.Select(hole => (round.SectionNumber, round.RotationMatrix, round.TranslationVector, hole)))
                .Where(x => x.hole.Category != HoleTypeCategory.Bolt)
                .FirstOrNothing()
                .Fold(
                    x =>
                    {
                        SectionNumber Section(ReferenceSystemCoordinate coordinate) => coordinate.TransformToGeoSystem(x.RotationMatrix, x.TranslationVector)
                            .Pipe(p => tunnel.TunnelLine.GetPoseClosestTo(p).Section);

                        var startPointSection = Section(x.hole.StartPoint);
                        var endPointSection = Section(x.hole.EndPoint);

                        // If the hole's ends map to different sections, the tunnel runs positive
                        // when the end lies at the higher section.
                        if (startPointSection != endPointSection)
                            return endPointSection > startPointSection;

                        AcPoint PointRelativeToTunnelStart(ReferenceSystemCoordinate coordinate) =>
                            coordinate.TransformToGeoSystem(x.RotationMatrix, x.TranslationVector).ToAcPoint();
                        var drillDirection = PointRelativeToTunnelStart(x.hole.EndPoint) - PointRelativeToTunnelStart(x.hole.StartPoint);
                        // When both ends map to one section, the drill direction is compared with
                        // the first line segment at StartSection or otherwise the last; this needs
                        // at least two line coordinates.
                        var drillPointToTunnelDirection = startPointSection == tunnel.StartSection
                            ? tunnel.TunnelLine.Coordinates[1].ToAcPoint() - tunnel.TunnelLine.Coordinates[0].ToAcPoint()
                            : tunnel.TunnelLine.Coordinates[tunnel.TunnelLine.Coordinates.Count - 1].ToAcPoint() - tunnel.TunnelLine.Coordinates[tunnel.TunnelLine.Coordinates.Count - 2].ToAcPoint();

                        return drillDirection.DotProduct(drillPointToTunnelDirection) > 0;
                    },
                    () => true);
        }
    }
}
