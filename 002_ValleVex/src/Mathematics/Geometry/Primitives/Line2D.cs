/*
 * Immutable segment between two points; Point1 and Point2 keep the order given.
 */
namespace ValleVex.Mathematics.Geometry.Primitives
{
    public readonly struct Line2D
    {
        public Line2D(Point2D point1, Point2D point2)
        {
            Point1 = point1;
            Point2 = point2;
        }

        public Line2D(double x1, double y1, double x2, double y2)
            : this(new Point2D(x1, y1), new Point2D(x2, y2))
        {
        }

        public Point2D Point1 { get; }

        public Point2D Point2 { get; }

        /// <summary>
        /// Euclidean distance between the ends; zero when both ends coincide, e.g. 5 for (0,0) to
        /// (3,4).
        /// </summary>
        public double Length() => Point1.DistanceTo(Point2);
    }
}
