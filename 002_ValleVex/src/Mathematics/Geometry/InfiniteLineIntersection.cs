/*
 * Intersects two lines given as A·x + B·y = C by Cramer's rule and returns Nothing when they are
 * parallel or coincident.
 */
using ValleVex.Mathematics.Geometry.Primitives;

namespace ValleVex.Mathematics.Geometry
{
    public static class InfiniteLineIntersection
    {
        internal static Maybe<Point2D> GetIntersectionPoint(InfiniteLine2D line1, InfiniteLine2D line2)
        {
            var a1 = line1.A;
            var b1 = line1.B;
            var c1 = line1.C;

            var a2 = line2.A;
            var b2 = line2.B;
            var c2 = line2.C;

            // For example, x + y = 2 and x − y = 0 give d = −2, then x = (−2 − 0)/−2 = 1 and y =
            // (0 − 2)/−2 = 1.
            var d = a1 * b2 - a2 * b1;

            if (d.IsWithinEpsilonOf(0))
            {
                return Maybe<Point2D>.Nothing;
            }

            var xIntersection = (b2 * c1 - b1 * c2) / d;
            var yIntersection = (a1 * c2 - a2 * c1) / d;

            return Maybe<Point2D>.Just(new Point2D(xIntersection, yIntersection));
        }
    }
}
