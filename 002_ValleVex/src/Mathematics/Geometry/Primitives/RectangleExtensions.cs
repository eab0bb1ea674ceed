using System;
using System.Collections.Generic;
using System.Linq;
using ValleVex.Mathematics.Geometry.Comparison;

namespace ValleVex.Mathematics.Geometry.Primitives
{
    public static class RectangleExtensions
    {
        /// <summary>
        /// Clips an infinite line to the rectangle by intersecting it with the four edges; the
        /// outermost hits bound the result. A line touching one corner gives a zero-length segment
        /// (the border counts as inside), a line that misses gives Nothing.
        /// </summary>
        public static Maybe<Line2D> Clip(InfiniteLine2D line, Rectangle rectangle, Func<Line2D, InfiniteLine2D, Maybe<Point2D>> intersect)
        {
            var corner1 = rectangle.Location;
            var corner2 = new Point2D(rectangle.X + rectangle.Width, rectangle.Y);
            var corner3 = new Point2D(rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
            var corner4 = new Point2D(rectangle.X, rectangle.Y + rectangle.Height);

            var edges = new[]
            {
                new Line2D(corner1, corner2),
                new Line2D(corner2, corner3),
                new Line2D(corner3, corner4),
                new Line2D(corner4, corner1),
            };

            var hits = new List<Point2D>();
            foreach (var edge in edges)
            {
                intersect(edge, line).Fold(hits.Add, () => { });
            }

            if (hits.Count == 0)
            {
                return Maybe<Line2D>.Nothing;
            }

            var ordered = hits.OrderBy(p => p, new LexicoGraphicalPoint2DComparer()).ToList();

            return Maybe<Line2D>.Just(new Line2D(ordered.First(), ordered.Last()));
        }
    }
}
