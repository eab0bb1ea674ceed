/*
 * Segment helpers that route clipping to Cohen–Sutherland, intersection to IntersectionHelpers,
 * and line conversion to InfiniteLine2D.Create.
 */
namespace ValleVex.Mathematics.Geometry.Primitives
{
    public static class Line2DExtensions
    {
        public static Maybe<Line2D> Clip(this Line2D line, Rectangle regionOfInterest)
        {
            return CohenSutherlandLineClipping.Clip(regionOfInterest, line);
        }

        public static bool Intersects(this Line2D line1, Line2D line2)
        {
            return line1.GetIntersectionPoint(line2).HasValue();
        }

        public static Maybe<Point2D> GetIntersectionPoint(this Line2D line1, Line2D line2)
        {
            return IntersectionHelpers.GetIntersectionPoint(line1, line2);
        }

        public static Maybe<Point2D> GetIntersectionPoint(this Line2D line, InfiniteLine2D infiniteLine)
        {
            return IntersectionHelpers.GetIntersectionPoint(line, infiniteLine);
        }

        public static Maybe<Point2D> GetIntersectionPoint(this Line2D line, Ray2D ray)
        {
            return IntersectionHelpers.GetIntersectionPoint(line, ray);
        }

        /// <summary>
        /// An endpoint matches exactly and returns early, before any direction from that endpoint
        /// to itself is computed. Otherwise the point lies on the segment when the direction from
        /// Point1 to the point matches the segment direction and the direction from Point2 matches
        /// its reverse, with each dot product within epsilon of 1. For segment (0,0)-(4,0), the
        /// point (2,0) passes, while (5,0) gives −1 at Point2 and fails.
        /// </summary>
        public static bool Contains(this Line2D line, Point2D point)
        {
            if (point == line.Point1 || point == line.Point2)
            {
                return true;
            }

            var v = line.Point1.DirectionTo(line.Point2);
            var isCollinear1 = v.DotProduct((point - line.Point1).Direction()).IsWithinEpsilonOf(1);
            var isCollinear2 = (-v).DotProduct((point - line.Point2).Direction()).IsWithinEpsilonOf(1);

            return isCollinear1 && isCollinear2;
        }

        public static Maybe<InfiniteLine2D> ToInfiniteLine2D(this Line2D line)
        {
            return InfiniteLine2D.Create(line);
        }
    }
}
