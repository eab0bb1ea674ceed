using System.Collections.Generic;
using ValleVex.Mathematics.Geometry.Primitives;

namespace ValleVex.Mathematics.Geometry.Comparison
{
    /// <summary>
    /// Orders points by X, then by Y.
    /// </summary>
    public class LexicoGraphicalPoint2DComparer : IComparer<Point2D>
    {
        public int Compare(Point2D a, Point2D b)
        {
            var byX = a.X.CompareTo(b.X);
            return byX != 0 ? byX : a.Y.CompareTo(b.Y);
        }
    }
}
