/*
 * Holds a named group of tunnels in the order they are added; Site.CreateTunnel places a tunnel
 * here after its level.
 */
using System.Collections.Generic;

namespace Garvobex.Um.Server.Planning;

public class Area : Entity
{
    private readonly List<Tunnel> _tunnels = new List<Tunnel>();

    protected Area()
    {
    }

    public Area(string name)
    {
        Name = name;
    }
    public string Name { get; private set; }
    public virtual IReadOnlyList<Tunnel> Tunnels => _tunnels;

    public void Add(Tunnel tunnel)
    {
        _tunnels.Add(tunnel);
    }
}
