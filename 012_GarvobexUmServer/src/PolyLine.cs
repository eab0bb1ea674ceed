/*
 * Models a polyline as segments built from plain or arc points, each tagged with the distance
 * along the whole line at which it starts. Project maps a nearby point onto the line. GetPoint
 * maps a distance to a point. Both report a PointOnPolyLine carrying the point, its segment and
 * the overall distance, using each segment's start distance to convert between local and
 * whole-line distances.
 */
using System.Collections.Generic;
using System.Linq;
using ValleVex;
using ValleVex.AcMath;
using ValleVex.AcMath.Calculators;
using ValleVex.Extensions;
using ValleVex.Mathematics.Geometry.Primitives;
using Garvobex.Um.Core;

namespace Garvobex.Um.Server
{
    public class PointOnPolyLine
    {
        public PointOnPolyLine(AcPoint point, AcLine lineSegment, double distanceAlongLine)
        {
            Point = point;
            LineSegment = lineSegment;
            DistanceAlongLine = distanceAlongLine;
        }

        public AcPoint Point { get; }
        public AcLine LineSegment { get; }
        public double DistanceAlongLine { get; }
    }

    public class PolyLine
    {
        private readonly IList<Segment> _segments;

        public static PolyLine Create(IEnumerable<Point3D> points) =>
            Create(points, (Point3D p1, Point3D p2) => new AcLine(p1.ToAcPoint(), p2.ToAcPoint()));

        /// <summary>
        /// Each segment takes its radius and direction from the first point of its pair.
        /// </summary>
        public static PolyLine Create(IEnumerable<ArcPoint> points) =>
            Create(points, (p1, p2) => new AcLine(ToAcPoint(p1), ToAcPoint(p2), p1.Radius, p1.Clockwise));

        /// <summary>
        /// Running sums of segment lengths give each segment's end distance; subtracting its own
        /// length gives its start. Example: lengths 3, 4, 5 sum to 3, 7, 12, so starts are 0, 3, 7.
        /// </summary>
        private static PolyLine Create<TPoint>(
            IEnumerable<TPoint> points,
            System.Func<TPoint, TPoint, AcLine> createLine) =>
                points
                    .Windowed(2)
                    .Select(pointPair => createLine(
                        pointPair.First(),
                        pointPair.Second()))
                    .Select(segment => (segment: segment, startDistance: segment.Length))
                    .ToList()
                    .CumulativeAggregate((sum, x) => (x.segment, sum.startDistance + x.startDistance))
                    .Select(x => new Segment(x.segment, (x.startDistance - x.segment.Length)))
                    .Pipe(segments => new PolyLine(segments.ToList()));

        private PolyLine(IList<Segment> segments)
        {
            _segments = segments;
            Length = segments.Sum(s => s.Line.Length);
        }

        public double Length { get; }

        private static AcPoint ToAcPoint(ArcPoint p) => new AcPoint(p.X, p.Y);

        public PointOnPolyLine Project(AcPoint point)
        {
            var distanceCalculator = new PointSegmentDistanceCalculator();

            // Measures the point's shortest distance to every segment and keeps the nearest;
            // OrderBy is stable, so on a tie the earlier segment wins. With no segments First
            // throws.
            return _segments
                .Select(s => (closestPoint: distanceCalculator.CalculateShortestDistance(point, s.Line), segment: s))
                .OrderBy(x => x.closestPoint.Distance)
                .First()
                .Pipe(x =>
                    new PointOnPolyLine(
                        x.closestPoint.AtThisPointOnSegment,
                        x.segment.Line,
                        x.segment.GetDistanceIntoLineForPoint(x.closestPoint.AtThisPointOnSegment)));
        }

        public PointOnPolyLine GetPoint(double distanceAlongLine)
        {
            // Picks the last segment starting at or before the distance, so a distance exactly on
            // a joint goes to the later segment; a negative distance matches none and Last throws.
            // With starts 0, 3, 7, distance 3 selects the second segment, at 0 into its line.
            var segment = _segments.Last(s => s.StartDistance <= distanceAlongLine);
            var point = segment.GetPoint(distanceAlongLine);
            return new PointOnPolyLine(point, segment.Line, distanceAlongLine);
        }

        private class Segment
        {
            public Segment(AcLine line, double startDistance)
            {
                Line = line;
                StartDistance = startDistance;
            }

            public AcLine Line { get; }
            public double StartDistance { get; }

            public double GetDistanceIntoLineForPoint(AcPoint point) => StartDistance + Line.GetDistanceIntoLineForPoint(point);

            public AcPoint GetPoint(double distanceAlongLine) => Line.CalculatePointAtDistanceIntoLine(distanceAlongLine - StartDistance);
        }
    }
}
