/*
 * Serves the site endpoints under api/planning/site: listing sites, computing a site's location,
 * listing its tunnels and creating a tunnel in it. Each action gets its handler injected. Actions
 * whose handlers return a Result pass it through ToStatusAsync to produce the action result, while
 * GetSites always answers Ok. CreateTunnel first validates the requested line through
 * PlanningTunnelLine.Create and builds a command only when that succeeds.
 */
using Garvobex.Um.Server.Planning.CreateTunnel;
using Garvobex.Um.Server.Planning.Sites.GetSiteLocation;
using Garvobex.Um.Server.Planning.Sites.GetTunnels;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq;
using System.Threading.Tasks;
using ValleVex;
using Garvobex.Um.Core;
using Garvobex.Um.Server.Planning.AddDrillPlan;
using Garvobex.Um.Server.Planning.Sites.GetSites;
using Point = ValleVex.Mathematics.Geometry.Primitives.Point3D;

namespace Garvobex.Um.Server.Planning.Sites
{
    [Route("api/planning/site")]
    public class SiteController : ControllerBase
    {
        [HttpGet("sites")]
        public async Task<IActionResult> GetSites([FromServices] IGetSitesHandler handler)
        {
            GetSitesResult getSitesResult = await handler.Handle();
            return Ok(getSitesResult);
        }

        [HttpGet("{id}/location")]
        public async Task<IActionResult> GetSiteLocation(Guid id, [FromServices] IGetSiteLocationHandler handler)
        {
            return await handler.Handle(id).ToStatusAsync();
        }

        [HttpGet("{id}/tunnels")]
        public async Task<IActionResult> GetTunnels(Guid id, [FromServices] IGetTunnelsHandler handler)
        {
            return await handler.Handle(id).ToStatusAsync();
        }

        [HttpPost("{id}/tunnels")]
        public async Task<IActionResult> CreateTunnel(Guid id, [FromBody] CreateTunnelRequest request, [FromServices] ICreateTunnelHandler handler)
        {
            // When the line cannot be created, its error goes straight to ToStatusAsync and the
            // handler is never called.
            return await PlanningTunnelLine.Create(
                new SectionNumber(request.StartSection),
                request.TunnelLine.Select(c => new GeoSystemCoordinate(c.X, c.Y, c.Z)).ToList()
            ).OnOkAsync(tunnelLine =>
                {
                    var command = new CreateTunnelCommand(
                        id,
                        request.TunnelName,
                        tunnelLine,
                        request.DrillPlans.Select(dp => (
                                    dp.Name,
                                    dp.IsSimba ? RigFamily.Simba : RigFamily.Boomer,
                                    dp.Holes.Select(h => new GeoSystemLine(h.StartPointInGeoSystem.ToGeoCoordinate(), h.EndPointInGeoSystem.ToGeoCoordinate()))
                                )
                            )
                        );
                    return handler.Handle(command);
                }
            ).ToStatusAsync();
        }
    }
}
