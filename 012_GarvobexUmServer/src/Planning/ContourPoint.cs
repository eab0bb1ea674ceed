/*
 * One point of a contour: its place in the sequence, plane coordinates and a radius that is zero
 * unless given.
 */
namespace Garvobex.Um.Server.Planning;

public class ContourPoint : Entity
{
    public ContourPoint(int sequence, double x, double y, double radius = 0)
    {
        Sequence = sequence;
        X = x;
        Y = y;
        Radius = radius;
    }

    public int Sequence { get; private set; }
    public double X { get; private set; }
    public double Y { get; private set; }
    public double Radius { get; private set; }
}
