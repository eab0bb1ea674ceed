/*
 * Lifts a 2D point into 3D at a given height.
 */
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Core
{
    internal static class Point2DExtensions
    {
        public static Point3D ToPoint3D(this Point2D point, double z)
        {
            return new Point3D(point.X, point.Y, z);
        }
    }
}
