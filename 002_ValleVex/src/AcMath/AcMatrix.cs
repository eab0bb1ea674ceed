/*
 * Dense matrix of doubles over a two-dimensional array, with factories for identity, 4x4 rotation
 * and translation transforms, plus arithmetic, transpose and inversion. The rotation factories
 * pass rotated unit vectors to the column constructor, and
 * CombineRotationMatrixAndTranslationVector then embeds that 3x3 block in a 4x4 identity. Most
 * operations return new matrices; only the indexer, the M properties and the private SwapRows
 * change an existing one.
 */
using System;

namespace ValleVex.AcMath
{
    /// <summary>
    /// A rows x columns matrix of doubles, indexed from 0. M11..M33 name the top-left 3x3 entries
    /// from 1; they are the only settable properties, so mappers that take every settable property
    /// store just those nine.
    /// </summary>
    public class AcMatrix
    {
        /// <summary>
        /// Its dimensions fix NrOfRows and NrOfColumns for the matrix's whole life; nothing in this
        /// class resizes it.
        /// </summary>
        private readonly double[,] _values;

        /// <summary>
        /// All entries start at 0.
        /// </summary>
        public AcMatrix(int nrOfRows, int nrOfColumns)
        {
            _values = new double[nrOfRows, nrOfColumns];
        }

        public AcMatrix(double[,] values)
        {
            // Cloning keeps later writes to the caller's array and to this matrix apart; Copy
            // relies on this.
            _values = (double[,])values.Clone();
        }

        /// <summary>
        /// A 3x3 matrix with the three vectors as its columns.
        /// </summary>
        public AcMatrix(AcPoint column1, AcPoint column2, AcPoint column3) : this(3, 3)
        {
            var columns = new[] { column1, column2, column3 };
            for (var column = 0; column < 3; column++)
            {
                _values[0, column] = columns[column].X;
                _values[1, column] = columns[column].Y;
                _values[2, column] = columns[column].Z;
            }
        }

        public int NrOfRows => _values.GetLength(0);

        public int NrOfColumns => _values.GetLength(1);

        public double this[int row, int column]
        {
            get => _values[row, column];
            set => _values[row, column] = value;
        }

        /// <summary>
        /// Each Mrc maps to the indexer at [r-1, c-1], so reading one from a matrix smaller than
        /// 3x3 throws.
        /// </summary>
        public double M11 { get => this[0, 0]; set => this[0, 0] = value; }
        public double M12 { get => this[0, 1]; set => this[0, 1] = value; }
        public double M13 { get => this[0, 2]; set => this[0, 2] = value; }
        public double M21 { get => this[1, 0]; set => this[1, 0] = value; }
        public double M22 { get => this[1, 1]; set => this[1, 1] = value; }
        public double M23 { get => this[1, 2]; set => this[1, 2] = value; }
        public double M31 { get => this[2, 0]; set => this[2, 0] = value; }
        public double M32 { get => this[2, 1]; set => this[2, 1] = value; }
        public double M33 { get => this[2, 2]; set => this[2, 2] = value; }

        /// <summary>
        /// The translation column of a 4x4 transformation matrix.
        /// </summary>
        public AcPoint TranslationVector => new AcPoint(this[0, 3], this[1, 3], this[2, 3]);

        public static AcMatrix GetIdentityMatrix(int size)
        {
            var matrix = new AcMatrix(size, size);
            for (var i = 0; i < size; i++)
            {
                matrix[i, i] = 1;
            }
            return matrix;
        }

        /// <summary>
        /// The 3x3 identity as rotation part makes the result a 4x4 identity whose last column
        /// holds the translation: (2, 3, 4) gives rows [1 0 0 2], [0 1 0 3], [0 0 1 4], [0 0 0 1].
        /// </summary>
        public static AcMatrix Create4x4TranslationMatrix(AcPoint translation)
        {
            return CombineRotationMatrixAndTranslationVector(GetIdentityMatrix(3), translation);
        }

        public static AcMatrix Create4x4RotationMatrixForXAxis(double angleInRadians)
        {
            return Create4x4RotationMatrix(AcCalculations3D.RotatePointAroundXAxis, angleInRadians);
        }

        public static AcMatrix Create4x4RotationMatrixForYAxis(double angleInRadians)
        {
            return Create4x4RotationMatrix(AcCalculations3D.RotatePointAroundYAxis, angleInRadians);
        }

        public static AcMatrix Create4x4RotationMatrixForZAxis(double angleInRadians)
        {
            return Create4x4RotationMatrix(AcCalculations3D.RotatePointAroundZAxis, angleInRadians);
        }

        /// <summary>
        /// Because rotation is linear, a matrix whose columns are the images of the three unit
        /// vectors maps any vector as rotate does; the origin as translation leaves the fourth
        /// column 0, 0, 0, 1.
        /// </summary>
        private static AcMatrix Create4x4RotationMatrix(Func<AcPoint, double, AcPoint> rotate, double angleInRadians)
        {
            // The columns are the rotated unit vectors.
            var rotation = new AcMatrix(
                rotate(AcPoint.UnitVectorX, angleInRadians),
                rotate(AcPoint.UnitVectorY, angleInRadians),
                rotate(AcPoint.UnitVectorZ, angleInRadians));
            return CombineRotationMatrixAndTranslationVector(rotation, AcPoint.Origin);
        }

        /// <summary>
        /// The 4x4 matrix [[R t] [0 0 0 1]].
        /// </summary>
        public static AcMatrix CombineRotationMatrixAndTranslationVector(AcMatrix rotationMatrix, AcPoint translationVector)
        {
            // Starting from the 4x4 identity sets the bottom row to 0 0 0 1; only the top-left 3x3
            // of rotationMatrix is read, so a smaller input makes the indexer throw.
            var matrix = GetIdentityMatrix(4);
            for (var row = 0; row < 3; row++)
            {
                for (var column = 0; column < 3; column++)
                {
                    matrix[row, column] = rotationMatrix[row, column];
                }
            }
            matrix[0, 3] = translationVector.X;
            matrix[1, 3] = translationVector.Y;
            matrix[2, 3] = translationVector.Z;
            return matrix;
        }

        /// <summary>
        /// Goes through the array constructor, whose Clone makes the copy independent.
        /// </summary>
        public AcMatrix Copy()
        {
            return new AcMatrix(_values);
        }

        public AcMatrix GetTranspose()
        {
            // Dimensions swap, so a 2x3 matrix yields a 3x2 one.
            var transpose = new AcMatrix(NrOfColumns, NrOfRows);
            for (var row = 0; row < NrOfRows; row++)
            {
                for (var column = 0; column < NrOfColumns; column++)
                {
                    transpose[column, row] = this[row, column];
                }
            }
            return transpose;
        }

        /// <summary>
        /// Gauss-Jordan elimination with partial pivoting on a square matrix. A singular matrix
        /// gives infinities or NaN.
        /// </summary>
        public AcMatrix GetInverse()
        {
            // Works on a copy so this matrix is untouched; every row operation on left is repeated
            // on inverse, which starts as the identity and ends as the inverse once left has
            // become the identity. Example: [[0, 2], [1, 0]] swaps rows because |1| > |0|, then
            // row 1 is divided by its pivot 2, giving [[0, 1], [0.5, 0]].
            var size = NrOfRows;
            var left = Copy();
            var inverse = GetIdentityMatrix(size);
            for (var diagonal = 0; diagonal < size; diagonal++)
            {
                var pivotRow = diagonal;
                // Chooses the row at or below the diagonal with the largest absolute entry in this
                // column, which avoids a zero pivot whenever a non-zero one exists below.
                for (var row = diagonal + 1; row < size; row++)
                {
                    if (Math.Abs(left[row, diagonal]) > Math.Abs(left[pivotRow, diagonal]))
                    {
                        pivotRow = row;
                    }
                }
                left.SwapRows(diagonal, pivotRow);
                inverse.SwapRows(diagonal, pivotRow);

                // Dividing the pivot row first makes left[diagonal, diagonal] 1, so each row's
                // factor is exactly the multiple of the pivot row to subtract.
                var pivot = left[diagonal, diagonal];
                for (var column = 0; column < size; column++)
                {
                    left[diagonal, column] /= pivot;
                    inverse[diagonal, column] /= pivot;
                }
                for (var row = 0; row < size; row++)
                {
                    var factor = left[row, diagonal];
                    // The pivot row must keep its 1 and a zero factor changes nothing, so both are
                    // skipped; rows above the diagonal are cleared as well as those below.
                    if (row == diagonal || factor == 0)
                    {
                        continue;
                    }
                    for (var column = 0; column < size; column++)
                    {
                        left[row, column] -= factor * left[diagonal, column];
                        inverse[row, column] -= factor * inverse[diagonal, column];
                    }
                }
            }
            return inverse;
        }

        /// <summary>
        /// Swaps in place, unlike SwitchColumns and NegateRow; GetInverse calls it on its own
        /// working matrices.
        /// </summary>
        private void SwapRows(int row1, int row2)
        {
            for (var column = 0; column < NrOfColumns; column++)
            {
                (_values[row1, column], _values[row2, column]) = (_values[row2, column], _values[row1, column]);
            }
        }

        /// <summary>
        /// Reads from this rather than the copy so the second write still sees the original column;
        /// this matrix is unchanged.
        /// </summary>
        public AcMatrix SwitchColumns(int column1, int column2)
        {
            var matrix = Copy();
            for (var row = 0; row < NrOfRows; row++)
            {
                matrix[row, column1] = this[row, column2];
                matrix[row, column2] = this[row, column1];
            }
            return matrix;
        }

        public AcMatrix NegateRow(int row)
        {
            var matrix = Copy();
            for (var column = 0; column < NrOfColumns; column++)
            {
                matrix[row, column] = -this[row, column];
            }
            return matrix;
        }

        /// <summary>
        /// The result size comes from m1; m2 must be at least as large in both dimensions or the
        /// indexer throws.
        /// </summary>
        public static AcMatrix operator +(AcMatrix m1, AcMatrix m2)
        {
            var sum = new AcMatrix(m1.NrOfRows, m1.NrOfColumns);
            for (var row = 0; row < m1.NrOfRows; row++)
            {
                for (var column = 0; column < m1.NrOfColumns; column++)
                {
                    sum[row, column] = m1[row, column] + m2[row, column];
                }
            }
            return sum;
        }

        /// <summary>
        /// The result is m1.NrOfRows x m2.NrOfColumns and the inner sum runs over m1's columns, so
        /// m2 needs at least that many rows; a 4x4 translation times the column (x, y, z, 1) adds
        /// the translation to (x, y, z).
        /// </summary>
        public static AcMatrix operator *(AcMatrix m1, AcMatrix m2)
        {
            var product = new AcMatrix(m1.NrOfRows, m2.NrOfColumns);
            for (var row = 0; row < m1.NrOfRows; row++)
            {
                for (var column = 0; column < m2.NrOfColumns; column++)
                {
                    var value = 0.0;
                    for (var i = 0; i < m1.NrOfColumns; i++)
                    {
                        value += m1[row, i] * m2[i, column];
                    }
                    product[row, column] = value;
                }
            }
            return product;
        }

        public static AcMatrix operator *(double factor, AcMatrix matrix)
        {
            var product = new AcMatrix(matrix.NrOfRows, matrix.NrOfColumns);
            for (var row = 0; row < matrix.NrOfRows; row++)
            {
                for (var column = 0; column < matrix.NrOfColumns; column++)
                {
                    product[row, column] = factor * matrix[row, column];
                }
            }
            return product;
        }

        /// <summary>
        /// The top-left 3x3 part times the point as a column vector.
        /// </summary>
        public static AcPoint operator *(AcMatrix matrix, AcPoint point)
        {
            // Since only M11 to M33 are read, a 4x4 transform's translation column is not applied
            // here; the matrix product with a column (x, y, z, 1) includes it.
            return new AcPoint(
                matrix.M11 * point.X + matrix.M12 * point.Y + matrix.M13 * point.Z,
                matrix.M21 * point.X + matrix.M22 * point.Y + matrix.M23 * point.Z,
                matrix.M31 * point.X + matrix.M32 * point.Y + matrix.M33 * point.Z);
        }
    }
}
