/*
 * The site aggregate holds its tunnels, fix points and levels, and its methods make the changes to
 * them. Every overload runs the core CreateTunnel, which assigns a new id, stores the tunnel and
 * records a TunnelCreatedEvent. The overloads with a level name first find or create that level,
 * and the area if one is named, then add the same tunnel to those lists. Fix points are created in
 * batches and later linked to tunnels by id. Nothing here saves; callers store changes through the
 * context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Garvobex.Um.Core;
using Garvobex.Um.Server.Planning.Events;
using ValleVex;
using ValleVex.Extensions;

namespace Garvobex.Um.Server.Planning;

public class Site : AggregateRoot
{
    public virtual IList<Tunnel> Tunnels { get; private set; } = new List<Tunnel>();
    private readonly List<FixPoint> _fixPoints = new List<FixPoint>();
    private readonly List<Level> _levels = new List<Level>();

    public Site(Guid id, string name)
        : base(id)
    {
        Name = name;
    }

    public string Name { get; private set; }

    public virtual IReadOnlyList<FixPoint> FixPoints => _fixPoints;
    public virtual IReadOnlyList<Level> Levels => _levels;

    public Tunnel CreateTunnel(string name, PlanningTunnelLine tunnelLine,
        string levelName, string areaName)
    {
        // Level comes first because the area is looked up inside that level, so two levels can
        // each have an area with the same name.
        var level = GetOrCreateLevel(levelName);        
        
        var area = level.GetOrCreateArea(areaName);
        var tunnel = CreateTunnel(name, tunnelLine);
        
        level.Add(tunnel);
        area.Add(tunnel);

        return tunnel;
    }

    public Tunnel CreateTunnel(string name, PlanningTunnelLine tunnelLine,
        string levelName)
    {
        var level = GetOrCreateLevel(levelName);
        var tunnel = CreateTunnel(name, tunnelLine);

        level.Add(tunnel);

        return tunnel;
    }

    private Level GetOrCreateLevel(string levelName)
    {
        // Names must match exactly, case included; the first match wins, and otherwise a new level
        // is added.
        return Levels
               .FirstOrNothing(x => x.Name == levelName)
               .Fold(level => level,
                     () =>
                     {
                         var level = new Level(levelName);
                         _levels.Add(level);
                         return level;
                     });            
    }

    public Tunnel CreateTunnel(string name, PlanningTunnelLine tunnelLine)
    {
        // The id is made here so the same value goes into both the tunnel and the event.
        var tunnelId = Guid.NewGuid();
        var tunnel = new Tunnel(
            tunnelId,
            name,
            tunnelLine);

        Tunnels.Add(tunnel);

        // The event carries the site id, the new tunnel id and the tunnel name.
        AddDomainEvent(new TunnelCreatedEvent(Id, tunnelId, name));

        return tunnel;
    }

    public IList<FixPoint> CreateFixPoints(
        IEnumerable<(Coordinate coordinate, string name)> coordinates)
    {
        // ToList fixes one set of instances, so the returned fix points are the same objects
        // stored on the site.
        var fixPoints = coordinates.Select(
                                       c => new FixPoint(c.coordinate.ToGeoCoordinate(),
                                                         c.name))
                                   .ToList();
        _fixPoints.AddRange(fixPoints);

        return fixPoints;
    }
    
    public Result<Unit> LinkFixPoints(System.Guid tunnelId, System.Collections.Generic.IList<System.Guid> fixPointIds)
    {
        return Tunnels
               .FirstOrNothing(t => t.Id == tunnelId)
               .Fold(
                   tunnel =>
                   {
                       // Keeps only the ids that match a fix point on this site.
                       var foundFixPoints = fixPointIds
                                            .Choose(id => FixPoints.FirstOrNothing(p => p.Id == id))
                                            .ToList();
                       
                       // All or nothing: with ids [a, b] where b is unknown, one is found against
                       // two requested, so no link is added. A repeated id is found each time,
                       // passes the check and links that point twice.
                       if (foundFixPoints.Count != fixPointIds.Count) {
                           return Result<Unit>.Error(Error.FixPointNotFound);
                       }

                       foreach (var fixPoint in foundFixPoints) {
                           fixPoint.AddLink(tunnel);
                       }

                       return Result<Unit>.Ok(Unit.Value);
                   }, 
                   () => Result<Unit>.Error(Error.TunnelNotFound));
    }
}
