/*
 * Groups tunnels by level and holds the level's named areas. Site creates levels and asks them for
 * areas, and the four-argument Site.CreateTunnel adds the same tunnel to both a level's list and
 * an area's list.
 */
using System.Collections.Generic;

using ValleVex;
using ValleVex.Extensions;

namespace Garvobex.Um.Server.Planning;

public class Level : Entity
{
    private readonly List<Tunnel> _tunnels = new List<Tunnel>();
    private readonly List<Area> _areas = new List<Area>();

    protected Level()
    {
    }

    public Level(string name)
    {
        Name = name;
    }

    public string Name { get; private set; }
    public virtual IReadOnlyList<Tunnel> Tunnels => _tunnels;
    public virtual IReadOnlyList<Area> Areas => _areas;

    public Area GetOrCreateArea(string areaName)
    {
        // The first area whose name matches exactly is reused; otherwise a new one is created and
        // kept, so repeated calls with the same name return the same area.
        return Areas
               .FirstOrNothing(x => x.Name == areaName)
               .Fold(
                   area => area,
                   () =>
                   {
                       var area = new Area(areaName);
                       _areas.Add(area);
                       return area;
                   });            
    }

    public void Add(Tunnel tunnel)
    {
        _tunnels.Add(tunnel);
    }
}
