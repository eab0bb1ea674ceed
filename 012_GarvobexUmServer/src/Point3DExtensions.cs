/*
 * Copies a Point3D's X, Y and Z into a new Coordinate.
 */
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Server
{
    public static class Point3DExtensions
    {
        public static Coordinate ToCoordinate(this Point3D point) => new Coordinate(point.X, point.Y, point.Z);
    }
}
