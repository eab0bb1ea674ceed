/*
 * Loads one tunnel with its profile scans and turns each scan into a result of mapped points, or
 * returns a tunnel-not-found error when no tunnel has the id.
 */
using ValleVex;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnelProfile
{
    public class GetTunnelProfileHandler : IGetTunnelProfileHandler
    {
        private readonly AnalysisContext _analysisContext;

        public GetTunnelProfileHandler(AnalysisContext analysisContext)
        {
            _analysisContext = analysisContext;
        }

        public async Task<Result<IEnumerable<GetTunnelProfileResult>>> Handle(Guid id)
        {
            // Include loads the scans together with the tunnel; SingleOrDefaultAsync yields null
            // when nothing matches.
            var tunnel = await _analysisContext.Tunnels.Include(x => x.ProfileScans).SingleOrDefaultAsync(x => x.Id == id);

            if (tunnel is null)
            {
                return Result<IEnumerable<GetTunnelProfileResult>>.Error(Error.TunnelNotFound);
            }

            // Select is deferred, so the coordinate and color of each point are converted only
            // when the caller enumerates the result.
            var result = tunnel
                .ProfileScans
                .Select(scan => new GetTunnelProfileResult(
                    scan.Points.Select(x => new ScanPoint(x.Point.ToCoordinate(), x.Color.Map(c => new Color(c.Red, c.Green, c.Blue))))));

            return Result.Ok(result);
        }
    }
}
