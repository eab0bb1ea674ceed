/*
 * Looks up a site by id and returns one coordinate that stands for its location. The first and
 * last coordinate of every tunnel that has coordinates are collected and passed to
 * PointCloudMedianCalculator. The resulting point is converted back to a coordinate and wrapped in
 * an Ok result. A missing site yields SiteNotFound, and a site with no tunnel coordinates at all
 * yields NoTunnelsFound.
 */
using ValleVex;
using ValleVex.Mathematics.Geometry.Primitives;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Planning.Sites.GetSiteLocation
{
    public class GetSiteLocationHandler : IGetSiteLocationHandler
    {
        private readonly PlanningContext _context;

        public GetSiteLocationHandler(PlanningContext context)
        {
            _context = context;
        }

        public async Task<Result<GetSiteLocationResult>> Handle(Guid id)
        {
            var site = await _context.Sites.AsQueryable().SingleOrDefaultAsync(x => x.Id == id);
            if (site == null)
            {
                return Result<GetSiteLocationResult>.Error(Error.SiteNotFound);
            }

            // The coordinate itself is not used; finding one proves that the endpoint list built
            // below is non-empty before it reaches the median calculation.
            var geoSystemCoordinate = site.Tunnels.SelectMany(x => x.TunnelLine.Coordinates).FirstOrDefault();
            if (geoSystemCoordinate == null)
            {
                return Result<GetSiteLocationResult>.Error(Error.NoTunnelsFound);
            }

            // Each tunnel contributes two points, its first and last; a tunnel with a single
            // coordinate contributes that same point twice.
            return site.Tunnels
                .Where(tunnel => tunnel.TunnelLine.Coordinates.Any())
                .SelectMany(tunnel => new List<Point3D>
                    {
                        tunnel.TunnelLine.Coordinates.First().ToPoint3D(),
                        tunnel.TunnelLine.Coordinates.Last().ToPoint3D()
                    }
                )
                .ToList()
                .Pipe(PointCloudMedianCalculator.Calculate)
                .Pipe(median => new GetSiteLocationResult(median.ToCoordinate()))
                .ToOk();
            
        }
    }
}
