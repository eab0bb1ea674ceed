/*
 * A named geo-system coordinate that can be linked to tunnels through the FixPointLink records it
 * holds.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Planning;

public class FixPoint : Entity
{
    public virtual List<FixPointLink> Links { get; private set; } = new List<FixPointLink>();

    protected FixPoint()
    {
    }

    public FixPoint(GeoSystemCoordinate coordinate, string name)
    {
        this.Coordinate = coordinate;
        Name = name;
    }

    public virtual GeoSystemCoordinate Coordinate { get; private set; }
    public virtual string Name { get; private set; }

    public void AddLink(Tunnel tunnel)
    {
        // Each call adds a new link, so linking the same tunnel twice gives two links.
        Links.Add(new FixPointLink(this, tunnel));
    }
}
