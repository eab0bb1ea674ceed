/*
 * Contract for turning a CoordinateSystem into an AcMatrix; MatrixFactory implements it.
 */
using ValleVex.AcMath;

namespace Garvobex.Um.Core.CoordinateSystem
{
    public interface IMatrixFactory
    {
        AcMatrix GetFrom(CoordinateSystem coordinateSystem);
    }
}
