/*
 * Joins one fix point to one tunnel; FixPoint.AddLink creates these, and each link keeps both
 * ends.
 */
namespace Garvobex.Um.Server.Planning;

public class FixPointLink : Entity
{
    protected FixPointLink()
    {
    }

    public FixPointLink(FixPoint fixPoint, Tunnel tunnel)
    {
        this.FixPoint = fixPoint;
        this.Tunnel = tunnel;
    }

    public virtual FixPoint FixPoint { get; private set; }
    public virtual Tunnel Tunnel { get; private set; }
}
