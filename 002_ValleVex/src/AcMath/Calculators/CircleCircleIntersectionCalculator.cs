using System;

namespace ValleVex.AcMath.Calculators
{
    public class CircleCircleIntersectionCalculator
    {
        /// <summary>
        /// Returns no points when the circles are apart, one lies inside the other, or they are
        /// concentric with equal radii. Circles touching at r1 + r2 give one point, other crossings
        /// give two. Every point takes its Z from c1's center.
        /// </summary>
        public CircleCircleIntersection CalculateIntersection(AcCircle c1, AcCircle c2)
        {
            var circleCircleIntersection = new CircleCircleIntersection();

            // We name the circles like this:
            // C1 = CENTER1
            // C2 = CENTER2
            // d.. = distances
            // p = intersection point
            // x.. = different x values

            var dc1C2 = AcCalculations2D.GetDistance(c1.Center, c2.Center);

            var r1 = c1.Radius;
            var r2 = c2.Radius;

            // Centers farther apart than the sum of the radii cannot meet.
            var maxDistanceBetweenIntersectionsWithoutMxDistance = (r1 + r2 );

            var x1 = r1 - r2;
            // |r1 - r2|; a center distance below this puts one circle inside the other.
            if (x1 < 0) x1 = -x1; // make it positive, which is what we mathematically expect it to be

            // first check if there are no intersections
            if (dc1C2 > maxDistanceBetweenIntersectionsWithoutMxDistance
                || dc1C2 < x1
                || (dc1C2 == 0 && r1 == r2))
            {
                return circleCircleIntersection;
            }

            // The checks above keep dc1C2 from being zero here. Example: C1=(0,0), C2=(8,0),
            // r1=r2=5 gives dd2p=64/16=4 and dpp1=sqrt(25-16)=3, so the points are (4,-3) and
            // (4,3).
            var dd2p = (r1*r1 - r2*r2 + dc1C2*dc1C2)/(2*dc1C2);
            var dpp1 = Math.Sqrt(r1*r1 - dd2p*dd2p);

            // Get the first middle point
            var middleIntersectionPoint = new AcPoint
                {
                    X = c1.Center.X + (dd2p/dc1C2)*(c2.Center.X - c1.Center.X),
                    Y = c1.Center.Y + (dd2p/dc1C2)*(c2.Center.Y - c1.Center.Y),
                    Z = c1.Center.Z
                };

            // If the distance between the circles are a special case we have passed
            // we'll be able to use the middle intersection point
            if (dc1C2.IsWithinEpsilonOf(r1 + r2))
            {
                circleCircleIntersection.IntersectionPoints.Add(middleIntersectionPoint);
            }
            else
            {
                // Calculate the intersection points from the middle points
                var intersectionPoint1 = new AcPoint();
                var intersectionPoint2 = new AcPoint();

                // Steps half the chord length perpendicular to the center line, once to each side
                // of the midpoint.
                intersectionPoint1.X = middleIntersectionPoint.X + (dpp1/dc1C2)*(c2.Center.Y - c1.Center.Y);
                intersectionPoint1.Y = middleIntersectionPoint.Y - (dpp1 / dc1C2) * (c2.Center.X - c1.Center.X);
                intersectionPoint1.Z = c1.Center.Z;
                circleCircleIntersection.IntersectionPoints.Add(intersectionPoint1);

                intersectionPoint2.X = middleIntersectionPoint.X - (dpp1/dc1C2)*(c2.Center.Y - c1.Center.Y);
                intersectionPoint2.Y = middleIntersectionPoint.Y + (dpp1/dc1C2)*(c2.Center.X - c1.Center.X);
                intersectionPoint2.Z = c1.Center.Z;
                circleCircleIntersection.IntersectionPoints.Add(intersectionPoint2);
            }

            return circleCircleIntersection;
        }
    }
}
