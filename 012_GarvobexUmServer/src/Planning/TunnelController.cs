/*
 * Serves the tunnel endpoints under api/planning/tunnel: reading a tunnel, adding a drill plan,
 * and reading its planned holes and fix points. Each action passes the route id to an injected
 * handler and turns the handler's result into a response with ToStatusAsync. AddDrillPlan first
 * maps each requested hole's start and end X, Y, Z values to GeoSystemCoordinate values. It then
 * packs them, with the tunnel id and plan name, into an AddDrillPlanCommand.
 */
using Garvobex.Um.Server.Planning.AddDrillPlan;
using Garvobex.Um.Server.Planning.GetFixPoints;
using Garvobex.Um.Server.Planning.GetPlannedHoles;
using Garvobex.Um.Server.Planning.GetTunnel;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq;
using System.Threading.Tasks;
using ValleVex;
using Point = ValleVex.Mathematics.Geometry.Primitives.Point3D;


namespace Garvobex.Um.Server.Planning
{
    [Route("api/planning/tunnel")]
    public class TunnelController : ControllerBase
    {
        [HttpGet("{id}")]
        public async Task<IActionResult> GetTunnel(Guid id, [FromServices] IGetTunnelHandler handler)
        {
            return await handler.Handle(id).ToStatusAsync();
        }

        [HttpPost("{id}/drillplans")]
        public async Task<IActionResult> AddDrillPlan(Guid id, [FromBody] AddDrillPlanRequest request, [FromServices] IAddDrillPlanHandler handler)
        {
            // No rig family is sent on this route, unlike the drill plans given to the site
            // controller's CreateTunnel.
            var command = new AddDrillPlanCommand(
                id,
                request.Name, 
                request.Holes.Select(
                    hole => new GeoSystemLine(
                            hole.StartPointInGeoSystem.Pipe(p => new GeoSystemCoordinate(p.X,p.Y,p.Z)),
                            hole.EndPointInGeoSystem.Pipe(p => new GeoSystemCoordinate(p.X, p.Y, p.Z))
                        )
                    )
                );
            return await handler.Handle(command).ToStatusAsync();
        }

        [HttpGet("{id}/plannedholes")]
        public async Task<IActionResult> GetPlannedHoles(Guid id, [FromServices] IGetPlannedHolesHandler handler)
        {
            return await handler.Handle(id).ToStatusAsync();
        }

        [HttpGet("{id}/fixpoints")]
        public async Task<IActionResult> GetFixPoints(Guid id, [FromServices] IGetFixPointsHandler handler)
        {
            return await handler.Handle(id).ToStatusAsync();
        }
    }
}
