/*
 * Builds a bolt report for a tunnel. It keeps the drilled rounds whose section number lies between
 * startSection and endSection, both ends included. For each round it finds the contour in force at
 * that section and the tunnel pose there, then projects the round's bolt holes onto that contour.
 * Rounds with no contour before them, and rounds whose pose lookup fails, are dropped without an
 * error.
 */
using ValleVex;
using ValleVex.AcMath;
using ValleVex.Mathematics.Geometry.Primitives;
using Garvobex.Um.Core;
using System.Collections.Generic;
using System.Linq;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetBoltReport
{
    public class BoltReportGenerator : IBoltReportGenerator
    {
        /// <summary>
        /// Choose drops rounds whose contour is Nothing, and ChooseOk drops rounds whose GetPose
        /// result is not Ok.
        /// </summary>
        public List<ProjectedBoltHole> Generate(Tunnel tunnel, double startSection, double endSection)
        {
            return tunnel.DrilledRoundsInReferenceSystem
                .Where(round => startSection <= round.SectionNumber && round.SectionNumber <= endSection)
                .Choose(round => GetContour(tunnel, round.SectionNumber)
                    .Map(contour => (round, contour)))
                .ChooseOk(x => tunnel.TunnelLine.GetPose(x.round.SectionNumber)
                    .Map(pose => (x.round, x.contour, pose)))
                .SelectMany(x => ProjectBoltHoles(x.round, x.contour, x.pose))
                .ToList();
        }

        /// <summary>
        /// Uses the last section with a contour, in the order tunnel.Sections yields, whose number
        /// is at or below the round's section. For example, with contours at sections 10 and 20, a
        /// round at 15 uses section 10, and a round at 5 gets Nothing.
        /// </summary>
        private static Maybe<Contour> GetContour(Tunnel tunnel, SectionNumber sectionNumber) => tunnel.Sections
            .Where(section => section.HasContour())
            .LastOrNothing(section => section.Number <= sectionNumber)
            .Map(section => section.Contour);

        private static IEnumerable<ProjectedBoltHole> ProjectBoltHoles(DrilledRoundInReferenceSystem round, Contour contour, TunnelPose tunnelPose)
        {
            var holes = round.ToGeoSystem()
                .Holes
                .Where(hole => hole.Category == HoleTypeCategory.Bolt)
                .ToList();

            // Skips holes whose length is within epsilon of zero. The rest are moved into the
            // reference system by the pose and projected onto the contour points; any hole whose
            // projection returns Nothing is dropped.
            return holes
                .Where(hole => !hole.Length.IsWithinEpsilonOf(0))
                .Select(hole => tunnelPose.ConvertToReferenceSystem(hole.Line))
                .Select(hole => BoltHoleContourProjector.Project(new Line3D(hole.StartPoint.ToPoint3D(), hole.EndPoint.ToPoint3D()), contour.Points.Select(p => new ProjectorContourPoint(p.X, p.Y, p.Radius)).ToList()))
                .Choose(hole => hole
                    .Map(hole =>
                    {
                        // The angle is measured between the projected hole's direction and the
                        // unit Y vector, in whatever unit CalculateAngleBetweenVectors returns.
                        var vector = hole.EndPoint.ToAcPoint() - hole.StartPoint.ToAcPoint();
                        var angle = AcCalculations3D.CalculateAngleBetweenVectors(vector, AcPoint.UnitVectorY);
                        // The section equals the round's section plus the point's Z, and X is kept
                        // as it is; for example, round 100 with Z 2.5 gives section 102.5. The end
                        // coordinate is one unit along the hole's direction, while Length carries
                        // the real length.
                        ProjectedBoltCoordinate ToProjectedCoordinate(ValleVex.Mathematics.Geometry.Primitives.Point3D coordinate) => new ProjectedBoltCoordinate(round.SectionNumber + coordinate.Z, coordinate.X);
                        return new ProjectedBoltHole(
                            ToProjectedCoordinate(hole.StartPoint),
                            ToProjectedCoordinate((hole.StartPoint.ToAcPoint() + vector.Normalize()).ToPoint3D()),
                            angle,
                            vector.Length);
                    }));
        }
    }
}
