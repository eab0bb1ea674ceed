/*
 * Treats a tunnel contour as a closed polyline and projects 2D points onto it. Each projection
 * gives the original point, the projected point, the distance along the line and whether the point
 * lies inside. ContourPoint is a stored contour vertex with a sequence number and an optional
 * radius.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleVex.AcMath;
using ValleVex.Extensions;
using ValleVex.Mathematics.Geometry.Primitives;
using Garvobex.Um.Server.Analysis.Tunnels.GetSlice;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class ContourLine
    {
        private readonly PolyLine _polyLine;

        public ContourLine(IReadOnlyList<ContourLinePoint> points)
        {
            // Appending the first point again closes the loop, so A, B, C becomes A, B, C, A and
            // the closing edge can be projected onto too; an empty list throws at First.
            _polyLine = PolyLine.Create(points.Concat(points.First().AsList()));
            Points = points;
        }

        public IReadOnlyList<ContourLinePoint> Points { get; }

        public ContourProjection Project(Point2D coordinate)
        {
            var originalPoint = new AcPoint(coordinate.X, coordinate.Y);
            var projection = _polyLine.Project(originalPoint);
            var pointIsInsideContour = IsPointInsideContour(originalPoint, projection);
            return new ContourProjection(
                coordinate,
                new Point2D(projection.Point.X, projection.Point.Y),
                projection.DistanceAlongLine,
                pointIsInsideContour);
        }

        /// <summary>
        /// Rotates the segment normal at the projected point a quarter turn clockwise to get a
        /// tangent, then counts the point as inside unless it lies left of that tangent, so which
        /// side counts as inside depends on the normal's direction.
        /// </summary>
        private static bool IsPointInsideContour(AcPoint originalPoint, PointOnPolyLine projection)
        {
            var tangentInXyPlane =
                projection.LineSegment.GetNormalInXYPlaneAtPoint(projection.Point)
                    .RotateCounterclockwiseAroundZAxis(-(Math.PI / 2));
            var tangentLine = new AcLine(projection.Point, projection.Point + tangentInXyPlane);
            var pointIsInsideContour = !originalPoint.IsPointLeftOfLine(tangentLine);

            return pointIsInsideContour;
        }
    }

    public class ContourPoint : Entity
    {
        public ContourPoint(int sequence, double x, double y, double radius = 0)
        {
            Sequence = sequence;
            X = x;
            Y = y;
            Radius = radius;
        }

        public int Sequence { get; private set; }

        public double X { get; private set; }

        public double Y { get; private set; }

        public double Radius { get; private set; }
    }
}
