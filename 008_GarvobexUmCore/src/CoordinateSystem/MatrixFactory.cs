/*
 * Builds an AcMatrix from a CoordinateSystem. It first checks that both axes are unit length and
 * that they are not equal, then derives a side axis from them. The matrix receives the side,
 * vertical and forward axes in that order. Invalid input raises one of the two exception types
 * declared below.
 */
using System;
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.Um.Core.CoordinateSystem
{
    public class MatrixFactory : IMatrixFactory
    {
        #region Public methods

        public AcMatrix GetFrom(CoordinateSystem coordinateSystem) => GetMatrix(
            coordinateSystem.ForwardAxis,
            coordinateSystem.VerticalAxis,
            coordinateSystem.Orientation);

        #endregion

        #region Private methods

        private static AcMatrix GetMatrix(AcPoint forwardAxis, AcPoint verticalAxis, CoordinateSystemOrientation orientation)
        {
            void ValidateForwardAndVerticalVectors()
            {
                ValidateVector(forwardAxis);
                ValidateVector(verticalAxis);

                // Runs after both unit-length checks, so a non-unit axis is reported before equal
                // axes are.
                if (forwardAxis == verticalAxis)
                {
                    throw new IdenticalForwardAndVerticalAxisException(forwardAxis);
                }
            }

            void ValidateVector(AcPoint vector)
            {
                // Length must be 1.0 within the library epsilon; for example, (0,0,2) has length 2
                // and throws.
                if (!vector.Length.IsWithinEpsilonOf(1.0))
                {
                    throw new NonUnitVectorException(vector);
                }
            }

            AcPoint GetSideAxis()
            {
                // Side axis is vertical × forward, negated for Right. For the defaults,
                // (0,0,1)×(0,1,0) = (-1,0,0), which is negated to (1,0,0). For the Um frame,
                // (0,1,0)×(0,0,1) = (1,0,0) is kept for Left, so both reference frames get side
                // (1,0,0).
                var x = verticalAxis.CrossProduct(forwardAxis);
                return orientation == CoordinateSystemOrientation.Right
                    ? -x
                    : x;
            }

            // Validation comes first, so no cross product is ever taken of axes that failed the
            // checks.
            ValidateForwardAndVerticalVectors();

            return new AcMatrix(
                GetSideAxis(),
                verticalAxis,
                forwardAxis);
        }

        #endregion
    }

    public class NonUnitVectorException : Exception
    {
        public NonUnitVectorException(AcPoint vector) : base($"{vector} is not a unit vector.")
        {

        }
    }

    public class IdenticalForwardAndVerticalAxisException : Exception
    {
        public IdenticalForwardAndVerticalAxisException(AcPoint vector)
            : base($"Both forward and vertical axes are the same: {vector}.")
        {

        }
    }
}
