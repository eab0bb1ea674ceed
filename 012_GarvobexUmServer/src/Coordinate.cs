namespace Garvobex.Um.Server
{
    /// <summary>
    /// A point as it travels in requests and responses.
    /// </summary>
    public class Coordinate
    {
        public Coordinate(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }
}
