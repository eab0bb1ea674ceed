/*
 * Holds a section's number and camber, set only by the constructor, and an optional contour that
 * Assign attaches or replaces; HasContour tells whether one is set.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class Section : Entity
    {
        public Section(double number, double camber)
        {
            Number = number;
            Camber = camber;
        }

        public void Assign(Contour contour)
        {
            Contour = contour;
        }

        public bool HasContour() => Contour is not null;

        public virtual Contour Contour { get; private set; }
        public double Number { get; private set; }
        public double Camber { get; private set; }
    }
}
