/*
 * Immutable 3-D vector that only holds three components and has no arithmetic of its own.
 */
namespace ValleVex.Mathematics.Geometry.Primitives
{
    public readonly struct Vector3D
    {
        public Vector3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }
    }
}
