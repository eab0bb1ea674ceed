/*
 * Holds a 2×2 matrix of doubles, stored row by row, and computes its determinant.
 */
namespace ValleVex.Mathematics.LinearAlgebra
{
    public class Matrix2D
    {
        private readonly double[,] _values;

        public Matrix2D(double m11, double m12, double m21, double m22)
        {
            _values = new[,]
                          {
                              {m11, m12},
                              {m21, m22}
                          };
        }

        public double Determinant()
        {
            // The result is m11·m22 − m21·m12; for rows {1, 2} and {3, 4} it is 1·4 − 3·2 = −2.
            return _values[0, 0] * _values[1, 1] - _values[1, 0] * _values[0, 1];
        }
    }
}
