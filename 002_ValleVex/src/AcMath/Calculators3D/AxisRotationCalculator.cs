using System;

namespace ValleVex.AcMath.Calculators3D
{
    public class AxisRotationCalculator
    {
        /// <summary>
        /// Translates so the axis starts at the origin, rotates, and translates back. The direction
        /// from StartPoint to EndPoint sets the rotation sense.
        /// </summary>
        public AcPoint RotateCcwAroundAxis(AcLine rotationAxis, double angleInRadians, AcPoint point)
        {
            AcPoint rotationAxisThroughOrigin = rotationAxis.DeltaLine;
            AcPoint pointFromAxisStart = point - rotationAxis.StartPoint;
            
            AcPoint pointFromAxisStartAfterRotation = RotateCcwAroundAxisThroughOrigin(rotationAxisThroughOrigin, angleInRadians, pointFromAxisStart);
            return pointFromAxisStartAfterRotation + rotationAxis.StartPoint;
        }

        public AcPoint RotateCcwAroundAxisThroughOrigin(AcPoint rotationAxisThroughOrigin, double angleInRadians, AcPoint point)
        {
            var I = AcMatrix.GetIdentityMatrix(3);
            var A = new AcMatrix(3, 3);

            // A is built with opposite signs to the usual cross-product matrix, and the result is
            // transposed. Together these fix the rotation sense, and changing either one reverses
            // it.
            A[0, 0] = 0;
            A[0, 1] = rotationAxisThroughOrigin.Z;
            A[0, 2] = -rotationAxisThroughOrigin.Y;

            A[1, 0] = -rotationAxisThroughOrigin.Z;
            A[1, 1] = 0;
            A[1, 2] = rotationAxisThroughOrigin.X;

            A[2, 0] = rotationAxisThroughOrigin.Y;
            A[2, 1] = -rotationAxisThroughOrigin.X;
            A[2, 2] = 0;

            // Dividing A by l and A² by l² lets the axis have any nonzero length.
            double l = rotationAxisThroughOrigin.Length;

            // Rodrigues rotation formula: ( I + sin(theta) * (1/l) * A + (1-cos(theta)) * (1/l^2) * (A^2) )^-1 * p
            // http://en.wikipedia.org/wiki/Rodrigues%27_rotation_formula
            var rotationMatrix =
                (I + Math.Sin(angleInRadians)/l*A + (1.0 - Math.Cos(angleInRadians))/(l*l)*(A*A));
            // The rotation matrix is orthogonal so the inverse is the same as the transpose and that
            // makes it fast to calculate to inverse/transpose! :)
            return rotationMatrix.GetTranspose()*point;
        }
    }
}
