/*
 * Unrolls a closed 2D contour into a flat strip and maps a hole line onto it. The 3D hole is
 * flattened to XY and the contour points become closed segments. The highest crossing of the
 * positive Y axis with the contour fixes perimeter position zero. The hole's crossing nearest its
 * end point is placed on the X axis at its perimeter offset from that zero, and the hole is
 * redrawn from there using its angle to the contour normal. The original Z values are put back,
 * and Nothing comes out when the hole meets no segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleVex;
using ValleVex.AcMath;
using ValleVex.AcMath.Calculators;
using ValleVex.AcMath.Calculators3D;
using ValleVex.Mathematics.Geometry.Primitives;
using static ValleVex.CommonExtensions;
using static ValleVex.MaybeExtensions;

namespace Garvobex.Um.Core
{
    public static class BoltHoleContourProjector
    {
        public static Maybe<Line3D> Project(Line3D hole, IList<ProjectorContourPoint> contour)
        {
            return Project(hole.ProjectOnXYPlane(), contour)
                .Map(projectedHole => projectedHole.ToLine3D(hole.StartPoint.Z, hole.EndPoint.Z));
        }

        private static Maybe<Line2D> Project(Line2D hole, IList<ProjectorContourPoint> contourPoints)
        {
            // The list is needed because the segments are walked twice, once for the Y axis and
            // once for the hole.
            var contourSegments = CreateContourSegments(contourPoints).ToList();

            // The Y-axis crossing with the largest Y sets the zero of the unrolled X. If the axis
            // meets no segment, FirstOrDefault gives 0 and perimeter positions are used as they
            // are.
            var contourPerimeterCenterPosition = GetPenetrationPoints(YAxis, contourSegments)
                .OrderByDescending(x => x.PenetrationPoint.Y)
                .Select(x => x.ContourPerimeterPosition)
                .FirstOrDefault();

            // When the hole crosses several segments, the crossing closest to the hole's second
            // point wins.
            return GetPenetrationPoints(hole, contourSegments)
                .OrderBy(x => GetDistance(x.PenetrationPoint, hole.Point2))
                .FirstOrNothing()
                .Map(penetrationPoint =>
                {
                    // X is the signed perimeter distance from the top Y-axis crossing; for
                    // example, a crossing at perimeter 12.5 with the zero at 10 starts at (2.5,
                    // 0).
                    var startPoint = new Point2D(penetrationPoint.ContourPerimeterPosition - contourPerimeterCenterPosition, 0);

                    // The direction is built from the hole's angle against the contour normal plus
                    // π/2 and is scaled by the hole's 2D length. A hole lying exactly along the
                    // normal has Angle 0 and so uses the angle π/2.
                    var projectPoint = hole.Length() * AcPoint.CreatePointFromAngle(Math.PI / 2 + penetrationPoint.Angle);
                    var endPoint = new Point2D(startPoint.X + projectPoint.X, projectPoint.Y);

                    return new Line2D(startPoint, endPoint);
                });
        }

        /// <summary>
        /// A line from the origin to (0, 1), passed in the hole's place so that its crossings with
        /// the contour can be found.
        /// </summary>
        private static Line2D YAxis => new Line2D(0, 0, 0, 1);

        private static double GetDistance(Point2D p1, Point2D p2)
        {
            return (p1 - p2).Length();
        }

        private static IEnumerable<PenetrationInfo> GetPenetrationPoints(Line2D hole, IEnumerable<AcLine> contourSegments)
        {
            return CalculatePenetrationPointsForHole(hole, contourSegments).FilterJust();

            IEnumerable<Maybe<PenetrationInfo>> CalculatePenetrationPointsForHole(Line2D holeAlongZAxis, IEnumerable<AcLine> segments)
            {
                // A running sum of the lengths of segments already passed, so a crossing's
                // perimeter position is that sum plus the distance into its own segment.
                var contourPerimeter = 0.0;
                foreach (var contourSegment in segments)
                {
                    yield return GetIntersectionPoint(contourSegment)
                        .Map(point =>
                        {
                            var contourPerimeterPosition = contourPerimeter + contourSegment.GetDistanceIntoLineForPoint(point);
                            var holeVector = holeAlongZAxis.ToAcLine().Pipe(line => line.EndPoint - line.StartPoint);
                            // The angle between the hole direction and the contour normal at the
                            // crossing, both measured in the XY plane; it is zero when the hole
                            // follows the normal.
                            var angle = holeVector.GetAngleInXYplane() - contourSegment.GetNormalInXYPlaneAtPoint(point).GetAngleInXYplane();

                            return new PenetrationInfo(contourPerimeterPosition, angle, point.ToPoint2D());
                        });

                    // The sum is increased after the yield, so a crossing on this segment counts
                    // only the lengths of earlier segments.
                    contourPerimeter += contourSegment.Length;
                }

                Maybe<AcPoint> GetIntersectionPoint(AcLine contourSegment)
                {
                    if (contourSegment.IsArc)
                    {
                        // A circle can be crossed twice; the first crossing that lies within the
                        // arc's own slice is used, and otherwise the arc counts as missed.
                        var intersection = new RayCircleIntersectionCalculator().CalculateIntersection(holeAlongZAxis.ToAcLine(), contourSegment.CreateCircleFromArc());
                        if (!intersection.DoesIntersect)
                            return Maybe<AcPoint>.Nothing;

                        if (contourSegment.IsPointSomeWhereInInfiniteSlice(intersection.Intersection1))
                            return Maybe<AcPoint>.Just(intersection.Intersection1);
                        if (contourSegment.IsPointSomeWhereInInfiniteSlice(intersection.Intersection2))
                            return Maybe<AcPoint>.Just(intersection.Intersection2);

                        return Maybe<AcPoint>.Nothing;
                    }

                    var lineRayIntersection = new LineRayIntersectionCalculator().CalculateIntersection(contourSegment, holeAlongZAxis.ToAcLine());

                    // The intersection point is kept only when the calculator reports that the
                    // lines intersect.
                    return lineRayIntersection.IntersectionPoint.ToMaybeWhen(lineRayIntersection.AreIntersecting);
                }
            }
        }

        /// <summary>
        /// Each point connects to the next, and the modulo joins the last point back to the first
        /// to close the contour; the arc radius comes from each segment's start point. An empty
        /// list gives no segments because the lambda never runs, and the projection then returns
        /// Nothing.
        /// </summary>
        private static IEnumerable<AcLine> CreateContourSegments(IList<ProjectorContourPoint> contourPoints)
        {
            return contourPoints
                .Select((point, index) => new
                {
                    Start = point,
                    End = contourPoints[(index + 1) % contourPoints.Count]
                })
                .Select(line => new AcLine(line.Start.X, line.Start.Y, line.End.X, line.End.Y, line.Start.Radius, true));
        }

        /// <summary>
        /// Result for one crossing: its perimeter position, its angle to the normal and its 2D
        /// point.
        /// </summary>
        private class PenetrationInfo
        {
            public PenetrationInfo(double contourPerimeterPosition, double angle, Point2D penetrationPoint)
            {
                ContourPerimeterPosition = contourPerimeterPosition;
                Angle = angle;
                PenetrationPoint = penetrationPoint;
            }

            public double ContourPerimeterPosition { get; }
            public double Angle { get; }
            public Point2D PenetrationPoint { get; }
        }
    }
}
