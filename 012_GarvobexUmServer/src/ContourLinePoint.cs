/*
 * ArcPoint whose arc direction is always clockwise; only the radius varies.
 */
namespace Garvobex.Um.Server
{
    public class ContourLinePoint : ArcPoint
    {
        public ContourLinePoint(double x, double y, double radius) : base(x, y, radius, true) { }
    }
}
