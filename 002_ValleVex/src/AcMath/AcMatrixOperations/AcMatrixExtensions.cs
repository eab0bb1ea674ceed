using System;

namespace ValleVex.AcMath.AcMatrixOperations
{
    public static class AcMatrixExtensions
    {
        /// <summary>
        /// A new matrix of the given size holding the overlapping entries; the rest are 0.
        /// </summary>
        public static AcMatrix Resize(this AcMatrix matrix, int nrOfRows, int nrOfColumns)
        {
            var resized = new AcMatrix(nrOfRows, nrOfColumns);
            for (var row = 0; row < Math.Min(nrOfRows, matrix.NrOfRows); row++)
            {
                for (var column = 0; column < Math.Min(nrOfColumns, matrix.NrOfColumns); column++)
                {
                    resized[row, column] = matrix[row, column];
                }
            }
            return resized;
        }
    }
}
