/*
 * Intersects a line segment with an arc by building the arc's full circle, intersecting the
 * segment with that circle, and then keeping only the points that lie in the arc's slice.
 */
using System.Collections.Generic;

namespace ValleVex.AcMath.Calculators
{
    public class LineArcIntersection
    {
        public LineArcIntersection()
        {
            IntersectionPoints = new List<AcPoint>();
        }

        public List<AcPoint> IntersectionPoints { get; set; }
    }

    public class LineArcIntersectionCalculator
    {
        public LineArcIntersection CalculateIntersection(AcLine line, AcLine arc)
        {
            var intersection = new LineArcIntersection();

            // If the arc's start and end coincide (DeltaLine length near zero), no circle is built
            // and the result is empty.
            if (arc.DeltaLine.Length.IsWithinEpsilonOf(0))
            {
                return intersection;
            }

            var circle = arc.CreateCircleFromArc();

            var lineCircleIntersectionCalculator = new LineCircleIntersectionCalculator();
            var lineCircleIntersection = lineCircleIntersectionCalculator.CalculateLineCircleIntersection(line, circle);

            foreach (var point in lineCircleIntersection.IntersectionPoints)
            {
                // Circle hits that fail arc.IsPointSomeWhereInInfiniteSlice lie on the circle but
                // not on the arc, so they are dropped.
                if (arc.IsPointSomeWhereInInfiniteSlice(point))
                {
                    intersection.IntersectionPoints.Add(point);
                }
            }

            return intersection;
        }
    }
}
