/*
 * Builds functions that express points in a local frame by first subtracting an origin and then
 * multiplying by the inverse of a basis built around a given axis.
 */
using System;

using ValleVex;
using ValleVex.AcMath;
using ValleVex.Utils;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Server
{
    public static class ReferenceSystemTransformFactory
    {
        public static Func<Point2D, Point2D> CreateTransform(Point2D origin, Vector2D refXAxis)
        {
            var transform = CreateTransform(origin.ToAcPoint(), new AcPoint(refXAxis.X, refXAxis.Y).Normalize());
            // The 3D overload treats the given 2D axis as its Z axis. The result therefore takes
            // the transformed Z as its X and the transformed X as its Y.
            return p => transform(p.ToAcPoint()).Pipe(tp => new Point2D(tp.Z, tp.X));
        }
        
        public static Func<AcPoint, AcPoint> CreateTransform(AcPoint origin, AcPoint refZAxisUnitVector)
        {
            // When the axis equals UnitVectorZ, the cross product below would be zero and could
            // not be normalized, so only the origin shift is applied.
            if (refZAxisUnitVector == AcPoint.UnitVectorZ) return p => p - origin;
            
            // These cross products build a right-handed orthonormal basis whose third axis is the
            // given one. The first axis is perpendicular to world Z.
            var refXAxisUnitVector = AcPoint.UnitVectorZ.CrossProduct(refZAxisUnitVector).Normalize();
            var refYAxisUnitVector = refZAxisUnitVector.CrossProduct(refXAxisUnitVector).Normalize();
            
            var rotationMatrix = new AcMatrix(refXAxisUnitVector, refYAxisUnitVector, refZAxisUnitVector).GetInverse();

            return p => rotationMatrix * (p - origin);
        }
    }
}
