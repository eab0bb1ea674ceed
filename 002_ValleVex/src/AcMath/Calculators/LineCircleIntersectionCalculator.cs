/*
 * Intersects a line segment with a circle. The RayCircleIntersectionCalculator solves for the
 * infinite line through the segment, and its results are filtered to the points flagged as lying
 * between StartPoint and EndPoint. The returned list holds zero, one or two points.
 */
using System.Collections.Generic;

namespace ValleVex.AcMath.Calculators
{
    public class LineCircleIntersection
    {
        public LineCircleIntersection()
        {
            IntersectionPoints = new List<AcPoint>();
        }

        public List<AcPoint> IntersectionPoints { get; set; }
    }

    public class LineCircleIntersectionCalculator
    {
        public LineCircleIntersection CalculateLineCircleIntersection(AcLine line, AcCircle circle)
        {
            var lineCircleIntersection = new LineCircleIntersection();

            var rayCircleIntersectionCalculator = new RayCircleIntersectionCalculator();
            var rayCircleIntersection = rayCircleIntersectionCalculator.CalculateIntersection(line, circle);

            // When DoesIntersect is false the Intersection points were never set, so nothing from
            // them is read.
            if (rayCircleIntersection.DoesIntersect == false)
            {
                return lineCircleIntersection;
            }

            // At a tangent the two solutions are equal and both flags can be true, so the same
            // point is added twice.
            if (rayCircleIntersection.Intersection1IsWithinLineLimits)
            {
                lineCircleIntersection.IntersectionPoints.Add(rayCircleIntersection.Intersection1);
            }
            if (rayCircleIntersection.Intersection2IsWithinLineLimits)
            {
                lineCircleIntersection.IntersectionPoints.Add(rayCircleIntersection.Intersection2);                
            }

            return lineCircleIntersection;
        }
    }
}
