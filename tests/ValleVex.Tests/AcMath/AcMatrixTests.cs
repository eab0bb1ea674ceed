/*
 * AcMatrix arithmetic is checked against hand-worked results: inverses from both sides, non-square
 * products, column-vector transforms, 4×4 rotations and translation, and helpers that return new
 * matrices. AssertEqual compares the shape first, then each element to nine decimals.
 */
using System;
using ValleVex.AcMath;
using ValleVex.AcMath.AcMatrixOperations;

namespace ValleVex.Tests.AcMath
{
    public class AcMatrixTests
    {
        private static void AssertEqual(double[,] expected, AcMatrix actual)
        {
            Assert.Equal(expected.GetLength(0), actual.NrOfRows);
            Assert.Equal(expected.GetLength(1), actual.NrOfColumns);
            for (var row = 0; row < actual.NrOfRows; row++)
            {
                for (var column = 0; column < actual.NrOfColumns; column++)
                {
                    Assert.Equal(expected[row, column], actual[row, column], 9);
                }
            }
        }

        [Theory]
        [InlineData(0, 2, 0, 1, 0, 0, 0, 0, 4)] // zeros on the diagonal need row swaps
        [InlineData(2, 1, 1, 1, 3, 2, 1, 0, 0)]
        [InlineData(0, 0, 1, 0, 1, 0, -1, 0, 0)]
        public void GetInverse_TimesMatrixIsIdentity(double m11, double m12, double m13, double m21, double m22, double m23, double m31, double m32, double m33)
        {
            var matrix = new AcMatrix(new[,] { { m11, m12, m13 }, { m21, m22, m23 }, { m31, m32, m33 } });

            AssertEqual(new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } }, matrix * matrix.GetInverse());
            AssertEqual(new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } }, matrix.GetInverse() * matrix);
        }

        [Fact]
        public void ProductTransposeAndSum_OfNonSquareMatrices()
        {
            var a = new AcMatrix(new double[,] { { 1, 2, 3 }, { 4, 5, 6 } });

            // A 2×3 matrix times its 3×2 transpose gives row dot products: 1+4+9 = 14, 4+10+18 =
            // 32 and 16+25+36 = 77.
            AssertEqual(new double[,] { { 14, 32 }, { 32, 77 } }, a * a.GetTranspose());
            AssertEqual(new double[,] { { 1, 4 }, { 2, 5 }, { 3, 6 } }, a.GetTranspose());
            AssertEqual(new double[,] { { 3, 6, 9 }, { 12, 15, 18 } }, a + 2 * a);
        }

        [Fact]
        public void ColumnVectors_TransformPoints()
        {
            // The three points become the columns, so M·(1, 2, 3) = 1·(0, 1, 0) + 2·(−1, 0, 0) +
            // 3·(0, 0, 1) = (−2, 1, 3).
            var matrix = new AcMatrix(new AcPoint(0, 1, 0), new AcPoint(-1, 0, 0), new AcPoint(0, 0, 1));

            AcAssert.Near(new AcPoint(-2, 1, 3), matrix * new AcPoint(1, 2, 3));
            AcAssert.Near(new AcPoint(1, 2, 3), matrix.GetInverse() * new AcPoint(-2, 1, 3));
        }

        [Fact]
        public void TransformationMatrix_RotatesThenTranslates()
        {
            // The right-hand factor acts first: (0, 1, 0) rotates a quarter turn about Z to (−1,
            // 0, 0), then shifts by (10, 20, 30) to (9, 20, 30).
            var transform = AcMatrix.Create4x4TranslationMatrix(new AcPoint(10, 20, 30)) * AcMatrix.Create4x4RotationMatrixForZAxis(Math.PI / 2);

            AssertEqual(new double[,] { { 9 }, { 20 }, { 30 }, { 1 } }, transform * new AcMatrix(new double[,] { { 0 }, { 1 }, { 0 }, { 1 } }));
            AcAssert.Near(new AcPoint(10, 20, 30), transform.TranslationVector);
            // Multiplying by an AcPoint is expected to skip the translation, so unit Z comes back
            // as itself rather than (10, 20, 31).
            AcAssert.Near(new AcPoint(0, 0, 1), transform * AcPoint.UnitVectorZ);
        }

        [Theory]
        [InlineData(0, 0, 1, 0, 0, 0, 1)] // X axis: Y -> Z
        [InlineData(1, 1, 0, 0, 0, 0, -1)] // Y axis: X -> -Z
        [InlineData(2, 1, 0, 0, 0, 1, 0)] // Z axis: X -> Y
        public void RotationMatrices_AreRightHanded(int axis, double x, double y, double z, double expectedX, double expectedY, double expectedZ)
        {
            var rotations = new Func<double, AcMatrix>[] { AcMatrix.Create4x4RotationMatrixForXAxis, AcMatrix.Create4x4RotationMatrixForYAxis, AcMatrix.Create4x4RotationMatrixForZAxis };

            AcAssert.Near(new AcPoint(expectedX, expectedY, expectedZ), rotations[axis](Math.PI / 2) * new AcPoint(x, y, z));
        }

        [Fact]
        public void ResizeSwitchColumnsAndNegateRow_ReturnNewMatrices()
        {
            var matrix = new AcMatrix(new double[,] { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 } });

            // Growing pads the matrix with zeros, and shrinking keeps the top-left block.
            AssertEqual(new double[,] { { 1, 2, 3, 0 }, { 4, 5, 6, 0 }, { 7, 8, 9, 0 }, { 0, 0, 0, 0 } }, matrix.Resize(4, 4));
            AssertEqual(new double[,] { { 1, 2 }, { 4, 5 } }, matrix.Resize(2, 2));
            AssertEqual(new double[,] { { 1, 3, 2 }, { 4, 6, 5 }, { 7, 9, 8 } }, matrix.SwitchColumns(1, 2));
            AssertEqual(new double[,] { { 1, 2, 3 }, { -4, -5, -6 }, { 7, 8, 9 } }, matrix.NegateRow(1));
            // The earlier calls leave the source matrix unchanged, so [1,1] is still 5 and [0,2]
            // is still 3.
            Assert.Equal(5, matrix[1, 1]);
            Assert.Equal(3, matrix[0, 2]);
        }
    }
}
