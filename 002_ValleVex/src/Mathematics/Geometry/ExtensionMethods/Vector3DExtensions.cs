/*
 * Converts a Vector3D to an AcPoint by copying X, Y and Z unchanged.
 */
using ValleVex.AcMath;
using ValleVex.Mathematics.Geometry.Primitives;

namespace ValleVex.Mathematics.Geometry.ExtensionMethods
{
    public static class Vector3DExtensions
    {
        public static AcPoint ToAcPoint(this Vector3D vector)
        {
            return new AcPoint(vector.X, vector.Y, vector.Z);
        }
    }
}
