/*
 * Holds vertices that the constructor checks through SimplePolygon, throwing ArgumentException
 * when they are clockwise or not convex.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValleVex.Mathematics.Geometry.Primitives
{
    public class CounterclockwiseConvexPolygon
    {
        /// <summary>
        /// Vertices w.r.t. counterclockwise order.
        /// </summary>
        private readonly IList<Point2D> _vertices;

        /// <summary>
        /// Vertices w.r.t. counterclockwise order.
        /// </summary>
        public IList<Point2D> Vertices => _vertices.ToList();

        public CounterclockwiseConvexPolygon(IList<Point2D> vertices)
        {
            // The given list is stored as the same reference, while the Vertices property returns
            // a fresh copy on every call.
            _vertices = vertices;

            var poly = new SimplePolygon(vertices);

            // Orientation is checked before convexity, so a clockwise input reports the
            // orientation error even if it is also not convex.
            if (poly.IsClockwise())
            {
                throw new ArgumentException("Polygon must be counter clockwise oriented.", nameof(vertices));
            }

            if (!poly.IsConvex())
            {
                throw new ArgumentException("Polygon must be convex.", nameof(vertices));
            }
        }

        /// <summary>
        /// Builds the SimplePolygon from the copied Vertices list.
        /// </summary>
        public static explicit operator SimplePolygon(CounterclockwiseConvexPolygon polygon)
        {
            return new SimplePolygon(polygon.Vertices);
        }
    }
}
