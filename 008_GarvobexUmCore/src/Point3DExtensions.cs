/*
 * Converts between point types: projecting onto XY drops Z, and converting an AcPoint to Point3D
 * copies all three coordinates.
 */
using ValleVex.AcMath;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Core
{
    public static class Point3DExtensions
    {
        public static Point2D ProjectOnXYPlane(this Point3D point)
        {
            return new Point2D(point.X, point.Y);
        }

        public static Point3D ToPoint3D(this AcPoint acPoint)
        {
            return new Point3D(acPoint.X, acPoint.Y, acPoint.Z);
        }
    }
}
