/*
 * An immutable pair of X and Y, set once by the constructor.
 */
namespace Garvobex.Um.Server
{
    public class Coordinate2D
    {
        public Coordinate2D(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }
}
