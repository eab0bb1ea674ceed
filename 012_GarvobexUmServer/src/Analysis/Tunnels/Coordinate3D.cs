/*
 * An immutable x, y, z triple, with an extension that builds one from an AcPoint by copying its
 * three components unchanged.
 */
using ValleVex.AcMath;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class Coordinate3D
    {
        public Coordinate3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }

    public static class Coordinate3DExtensions
    {
        public static Coordinate3D ToCoordinate3D(this AcPoint point)
        {
            return new Coordinate3D(point.X, point.Y, point.Z);
        }
    }
}
