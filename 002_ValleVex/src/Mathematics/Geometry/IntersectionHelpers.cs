/*
 * Intersects segments and rays in two steps. It first intersects their supporting infinite lines
 * and then keeps the point only if each shape's Contains accepts it. A ray is turned into a
 * segment from its start to start + Direction only to obtain its supporting line; the ray's own
 * Contains still decides membership.
 */
using ValleVex.Mathematics.Geometry.Primitives;

namespace ValleVex.Mathematics.Geometry
{
    internal static class IntersectionHelpers
    {
        internal static Maybe<Point2D> GetIntersectionPoint(Line2D line, Ray2D ray)
        {
            // Filter turns the Maybe into Nothing when the predicate fails, so a line crossing
            // outside either shape yields no point.
            return
                GetInfiniteLinesIntersection(line, ray)
                    .Filter(p => line.Contains(p))
                    .Filter(p => ray.Contains(p));
        }

        internal static Maybe<Point2D> GetIntersectionPoint(Line2D line, InfiniteLine2D infiniteLine)
        {
            return
                GetInfiniteLinesIntersection(infiniteLine, line)
                    .Filter(p => line.Contains(p));
        }

        internal static Maybe<Point2D> GetIntersectionPoint(Line2D line1, Line2D line2)
        {
            return
                GetInfiniteLinesIntersection(line1, line2)
                    .Filter(p => line1.Contains(p))
                    .Filter(p => line2.Contains(p));
        }

        internal static Maybe<Point2D> GetIntersectionPoint(Ray2D ray1, Ray2D ray2)
        {
            return
                GetInfiniteLinesIntersection(ray1, ray2)
                    .Filter(p => ray2.Contains(p))
                    .Filter(p => ray1.Contains(p));
        }

        /// <summary>
        /// ToInfiniteLine2D returns a Maybe, and Bind passes its Nothing straight through, so a
        /// segment that yields no infinite line gives no intersection.
        /// </summary>
        private static Maybe<Point2D> GetInfiniteLinesIntersection(InfiniteLine2D infiniteLine, Line2D line) =>
            line.ToInfiniteLine2D()
                .Bind(l => InfiniteLineIntersection.GetIntersectionPoint(infiniteLine, l));

        private static Maybe<Point2D> GetInfiniteLinesIntersection(Line2D line1, Line2D line2) =>
            line1.ToInfiniteLine2D()
                .Bind(l => GetInfiniteLinesIntersection(l, line2));

        /// <summary>
        /// The rays become two-point segments here only to supply lines; the callers apply the ray
        /// Contains checks afterwards.
        /// </summary>
        private static Maybe<Point2D> GetInfiniteLinesIntersection(Ray2D ray1, Ray2D ray2) =>
            GetInfiniteLinesIntersection(ray1.ToLine2D(), ray2.ToLine2D());

        private static Maybe<Point2D> GetInfiniteLinesIntersection(Line2D line, Ray2D ray) =>
            GetInfiniteLinesIntersection(line, ray.ToLine2D());

        /// <summary>
        /// Adding Direction to the start gives a second point on the ray's line.
        /// </summary>
        private static Line2D ToLine2D(this Ray2D ray) => new Line2D(ray.Point, ray.Point + ray.Direction);
    }
}
