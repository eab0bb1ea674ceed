using System;

namespace ValleVex.AcMath
{
    /// <summary>
    /// Axis-aligned rectangle given by two opposite corners in any order.
    /// </summary>
    public struct AcRectangle
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }

        public AcPoint Point1 => new AcPoint(X1, Y1);

        public AcPoint Point2 => new AcPoint(X2, Y2);

        public double Width => Math.Abs(X2 - X1);

        public double Height => Math.Abs(Y2 - Y1);

        /// <summary>
        /// Orders the corners so that X1 &lt;= X2 and Y1 &lt;= Y2.
        /// </summary>
        public void SwapPointsIfNecessary()
        {
            if (X1 > X2)
            {
                (X1, X2) = (X2, X1);
            }
            if (Y1 > Y2)
            {
                (Y1, Y2) = (Y2, Y1);
            }
        }
    }
}
