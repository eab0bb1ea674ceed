/*
 * One stored point of a tunnel line: X, Y, Z plus SequenceNumber, its index in the line, which
 * Tunnel sorts on to restore point order.
 */
namespace Garvobex.Um.Server.Planning
{
    public class TunnelCoordinate : Entity
    {
        public TunnelCoordinate(double x, double y, double z, int sequenceNumber)
        {
            X = x;
            Y = y;
            Z = z;
            SequenceNumber = sequenceNumber;
        }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }
        public int SequenceNumber { get; private set; }
    }
}
