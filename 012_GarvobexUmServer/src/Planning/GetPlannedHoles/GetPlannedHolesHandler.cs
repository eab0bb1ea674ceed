/*
 * Finds a tunnel and converts the holes of the drill plans attached to its events into geo-system
 * coordinates. For each event, the work runs inside OnJust callbacks: one on the attached drill
 * plan, and one on the pose that the tunnel line gives for the event's section. Each hole's start
 * and end points are transformed with that pose and with the event's camber in radians. The result
 * is one flat list covering all events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValleVex;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Planning.GetPlannedHoles
{
    public class GetPlannedHolesHandler : IGetPlannedHolesHandler
    {
        private readonly PlanningContext _context;

        public GetPlannedHolesHandler(PlanningContext context)
        {
            _context = context;
        }

        public async Task<Result<GetPlannedHolesResult>> Handle(Guid id)
        {
            var tunnel = await _context.Tunnels.FirstOrDefaultAsync(x => x.Id == id);

            if (tunnel is null)
            {
                return Result<GetPlannedHolesResult>.Error(Error.TunnelNotFound);
            }

            var allPlannedHoles = GetAllPlannedHoles(tunnel);

            return Result<GetPlannedHolesResult>.Ok(new GetPlannedHolesResult(allPlannedHoles));
        }

        private static IList<PlannedHoleInGeoSystem> GetAllPlannedHoles(Tunnel tunnel)
        {
            var holes = new List<PlannedHoleInGeoSystem>();

            foreach (var tunnelEvent in tunnel.TunnelEvents)
            {
                tunnelEvent.AttachedDrillPlan.OnJust(d =>
                {
                    // The camber is converted to radians once per event, and that value is shared
                    // by every hole of the plan.
                    var camber = tunnelEvent.Camber.ToRadians();
                    tunnel.TunnelLine.GetPose(tunnelEvent.Section).OnJust(pose =>
                    {
                        foreach (var plannedHole in d.Holes)
                        {
                            var hole = new PlannedHoleInGeoSystem(
                                pose.ConvertToGeoSystem(plannedHole.StartPoint, camber).ToCoordinate(),
                                pose.ConvertToGeoSystem(plannedHole.EndPoint, camber).ToCoordinate());
                            holes.Add(hole);
                        }
                    });
                });
            }

            return holes;
        }
    }
}
