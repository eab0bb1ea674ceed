/*
 * Computes the axis-aligned bounding rectangle of a point list, or Nothing when the list is empty.
 */
using System.Collections.Generic;
using System.Linq;
using ValleVex;
using ValleVex.Extensions;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Server
{
    public static class Point2DExtensions
    {
        public static Maybe<Rectangle> GetBounds(this IList<Point2D> coordinates)
        {
            if (coordinates.IsEmpty())
            {
                return Maybe<Rectangle>.Nothing;
            }

            // Example: points (1,5) and (4,2) give corner (1,2) and size 3 by 3.
            var minX = coordinates.Min(c => c.X);
            var minY = coordinates.Min(c => c.Y);
            var maxX = coordinates.Max(c => c.X);
            var maxY = coordinates.Max(c => c.Y);

            return Maybe<Rectangle>.Just(new Rectangle(
                new Point2D(minX, minY),
                Size2D.Create(maxX - minX, maxY - minY)));
        }
    }
}
