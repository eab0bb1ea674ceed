/*
 * Copies the nine entries M11 through M33 of any AcMatrix into a new RotationMatrix. The source
 * matrix is read only, and entries outside that 3×3 block are not copied.
 */
using ValleVex.AcMath;
using ValleVex.Utils;

namespace Garvobex.Um.Server
{
    public static class RotationMatrixExtensions
    {
        public static RotationMatrix ToRotationMatrix(this AcMatrix matrix)
        {
            return new RotationMatrix
            {
                M11 = matrix.M11,
                M12 = matrix.M12,
                M13 = matrix.M13,
                M21 = matrix.M21,
                M22 = matrix.M22,
                M23 = matrix.M23,
                M31 = matrix.M31,
                M32 = matrix.M32,
                M33 = matrix.M33,
            };
        }
    }
}
