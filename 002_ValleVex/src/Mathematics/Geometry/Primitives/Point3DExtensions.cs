/*
 * Converts between Point3D and AcPoint by copying X, Y and Z.
 */
using ValleVex.AcMath;

namespace ValleVex.Mathematics.Geometry.Primitives
{
    public static class Point3DExtensions
    {
        public static AcPoint ToAcPoint(this Point3D point)
        {
            return new AcPoint(point.X, point.Y, point.Z);
        }

        public static Point3D ToGeoPoint3D(this AcPoint point)
        {
            return new Point3D(point.X, point.Y, point.Z);
        }
    }
}
