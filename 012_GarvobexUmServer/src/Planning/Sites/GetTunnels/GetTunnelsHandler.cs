/*
 * Returns the tunnels of one site as id and display-name pairs, skipping tunnels that have no
 * coordinates. A missing site yields SiteNotFound. If the site has no tunnels, or none of them has
 * coordinates, the result is NoTunnelsFound. CreateTunnelName builds each name from the tunnel's
 * optional level and area names, used as path segments.
 */
using ValleVex;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Planning.Sites.GetTunnels
{
    public class GetTunnelsHandler : IGetTunnelsHandler
    {
        private readonly PlanningContext _context;

        public GetTunnelsHandler(PlanningContext context)
        {
            _context = context;
        }

        public async Task<Result<GetTunnelsResult>> Handle(Guid id)
        {
            var site = await _context.Sites.AsQueryable().SingleOrDefaultAsync(x => x.Id == id);
            if (site == null)
            {
                return Result<GetTunnelsResult>.Error(Error.SiteNotFound);
            }

            // ToList evaluates the filter once, so the emptiness check and the returned entries
            // come from the same list.
            var tunnelsWithSelectedProperties = site.Tunnels
                .Where(x => x.TunnelLine.Coordinates.Any())
                .Select(x => new {x.Id, Name = CreateTunnelName(x)})
                .ToList();

            if (!tunnelsWithSelectedProperties.Any())
            {
                return Result<GetTunnelsResult>.Error(Error.NoTunnelsFound);
            }

            return Result<GetTunnelsResult>.Ok(
                new GetTunnelsResult(
                    tunnelsWithSelectedProperties.Select(
                        x => new TunnelInfo(
                            x.Id,
                            x.Name
                            )
                        )
                    )
                );    
        }

        /// <summary>
        /// For example, level "L1", no area and name "T5" give "L1/T5"; with area "A2" as well, the
        /// name is "L1/A2/T5".
        /// </summary>
        private static String CreateTunnelName(Tunnel tunnel)
        {
            string CreatePath(Maybe<string> folder)
            {
                return folder.Fold(
                    f => f + "/",
                    () => ""
                );
            }

            return CreatePath(tunnel.LevelName) + CreatePath(tunnel.AreaName) + tunnel.Name;
        }
    }
}
