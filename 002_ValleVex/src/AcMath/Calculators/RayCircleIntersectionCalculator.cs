/*
 * Intersects the infinite line through ray's two points with a circle by solving a quadratic for
 * the line parameter t. Both roots are returned, each with a flag saying whether it falls between
 * the two points.
 */
using System;

namespace ValleVex.AcMath.Calculators
{
    public class RayCircleIntersection
    {
        public bool DoesIntersect { get; set; }
        public AcPoint Intersection1 { get; set; }
        public AcPoint Intersection2 { get; set; }

        public bool Intersection1IsWithinLineLimits { get; set; }
        public bool Intersection2IsWithinLineLimits { get; set; }
    }

    public class RayCircleIntersectionCalculator
    {
        public RayCircleIntersection CalculateIntersection(AcLine ray, AcCircle circle)
        {
            var rayCircleIntersection = new RayCircleIntersection();
            
            var A = ray.StartPoint;
            var B = ray.EndPoint;
            var C = circle.Center;
            var r = circle.Radius;

            AcPoint D = B - A;
            AcPoint E = A - C;

            // These terms are the coefficients of |A + tD − C|² = r², written in the form a·t² +
            // b·t + c = 0.
            double a = D.DotProduct(D);
            double b = 2.0* E.DotProduct(D);
            double c = E.DotProduct(E) - r*r;

            double d = b*b - 4.0*a*c;

            // A negative discriminant means the line misses the circle. Then the points and the
            // limit flags keep their defaults.
            if (d < 0)
            {
                rayCircleIntersection.DoesIntersect = false;
                return rayCircleIntersection;
            }
            rayCircleIntersection.DoesIntersect = true;

            d = Math.Sqrt(d);

            // t1 is the larger root and t2 the smaller whenever a is positive. Example: A(-2,0),
            // B(2,0), center (0,0), r 1 gives a 16, b -16, c 3, d 8, so t1 is 0.75, which is
            // (1,0), and t2 is 0.25, which is (-1,0).
            double t1 = (-b + d)/(2.0*a);
            double t2 = (-b - d)/(2.0*a);
            rayCircleIntersection.Intersection1 = A + t1*D;
            rayCircleIntersection.Intersection2 = A + t2*D;

            // t from 0 to 1 spans A to B. Values outside that range are hits on the extended line
            // beyond either end.
            rayCircleIntersection.Intersection1IsWithinLineLimits = t1 >= 0 && t1 <= 1;
            rayCircleIntersection.Intersection2IsWithinLineLimits = t2 >= 0 && t2 <= 1;

            return rayCircleIntersection;
        }
    }
}
