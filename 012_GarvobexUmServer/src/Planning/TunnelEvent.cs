/*
 * Marks a position on a tunnel, given as a section number and camber, and links it to a drill plan
 * or a contour through Attach. Tunnel attaches one item per event. The links are kept in protected
 * properties and exposed as Maybe values, so an event with nothing attached reports neither a plan
 * nor a contour.
 */
using ValleVex;
using System.Security.Principal;

namespace Garvobex.Um.Server.Planning
{
    public class TunnelEvent : Entity
    {
        protected TunnelEvent() { }
        public TunnelEvent(SectionNumber section, double camber)
        {
            Section = section;
            Camber = camber;
        }

        public void Attach(DrillPlan drillPlan)
        {
            DrillPlan = drillPlan;
        }

        public void Attach(Contour contour)
        {
            Contour = contour;
        }

        public virtual SectionNumber Section { get; private set; }
        public virtual double Camber { get; private set; }
        protected virtual DrillPlan DrillPlan { get; private set; }
        public Maybe<DrillPlan> AttachedDrillPlan => DrillPlan.ToMaybe();
        protected virtual Contour Contour { get; private set; }
        public Maybe<Contour> AttachedContour => Contour.ToMaybe();
    }
}
