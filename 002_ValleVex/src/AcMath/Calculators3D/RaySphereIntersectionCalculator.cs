/*
 * Finds the nearest forward point where a ray meets a sphere. It moves the ray so the sphere is
 * centered at the origin, solves a quadratic for the distance along the normalized direction, and
 * then shifts the hit back by the center.
 */
using System;

namespace ValleVex.AcMath.Calculators3D
{
    public class RaySphereIntersectionCalculator
    {
        public RaySphereIntersection Calculate(AcLine ray, AcPoint sphereCenter, double sphereRadius)
        {
            var result = new RaySphereIntersection();
            var rayToCheckIfIntersects = ray.Move(-sphereCenter);
            var deltaNormalize = rayToCheckIfIntersects.DeltaLine.Normalize();
            var startPoint = rayToCheckIfIntersects.StartPoint;
            var a = deltaNormalize.DotProduct(deltaNormalize);
            var b = 2 * deltaNormalize.DotProduct(startPoint);
            var c = startPoint.DotProduct(startPoint) - sphereRadius * sphereRadius;

            var h = b * b - 4 * a * c;
            if (h < 0)
            {
                result.DoesIntersect = false;
                return result;
            }

            var h2 = Math.Sqrt(h);
            double q;
            if (b < 0)
            {
                q = (-b - h2) / 2.0;
            }
            else
            {
                q = (-b + h2) / 2.0;
            }
            // q equals a times one root, so q/a is that root and c/q is the other, because the
            // roots multiply to c/a.
            var t0 = q / a;
            var t1 = c / q;
            if (t0 > t1)
            {
                var swap = t0;
                t0 = t1;
                t1 = swap;
            }
            if (t1 < 0)// to check t1 is Possitive
            {
                result.DoesIntersect = false;
                return result;
            }

            double t;
            // A start inside the sphere leaves t0 negative, so the exit t1 is used. Example: a
            // start at (−5,0,0) moving along +X, with radius 1 and the center at the origin, gives
            // roots 4 and 6 and a hit at (−1,0,0).
            if (t0 < 0)
            {
                t = t1;
            }
            else
            {
                t = t0;
            }

            var intersectionPositionOnLine = startPoint + t * deltaNormalize;
            result.IntersectionPoint = intersectionPositionOnLine + sphereCenter; 
            result.DoesIntersect = true;
            return result;
        }
    }
}
