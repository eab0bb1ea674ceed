/*
 * Converts Point2D values to Coordinate2D by copying X and Y. The sequence overload is lazy and
 * maps each point through the single-point overload.
 */
using System.Collections.Generic;
using System.Linq;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Server
{
    public static class Coordinate2DExtensions
    {
        public static IEnumerable<Coordinate2D> ToCoordinate2D(this IEnumerable<Point2D> points) => points.Select(ToCoordinate2D);

        public static Coordinate2D ToCoordinate2D(this Point2D point) => new Coordinate2D(point.X, point.Y);
    }
}
