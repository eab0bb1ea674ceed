/*
 * A 3×3 matrix type that carries the rotation used by the geo-system transform.
 */
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.Um.Server
{
    public class RotationMatrix : AcMatrix
    {
        public RotationMatrix() : base(3, 3)
        {
        }
    }
}
