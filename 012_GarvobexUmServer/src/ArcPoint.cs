/*
 * Immutable contour vertex that may start an arc, given by Radius and Clockwise; the two-argument
 * constructor makes a plain point with radius 0 and Clockwise false.
 */
namespace Garvobex.Um.Server
{
    public class ArcPoint 
    {
        public ArcPoint(double x, double y) : this(x, y, 0, false)
        {
        }

        public ArcPoint(double x, double y, double radius, bool clockwise)
        {
            X = x;
            Y = y;
            Radius = radius;
            Clockwise = clockwise;
        }

        public double X { get; }

        public double Y { get; }
        public double Radius { get; }
        public bool Clockwise { get; }
    }
}
