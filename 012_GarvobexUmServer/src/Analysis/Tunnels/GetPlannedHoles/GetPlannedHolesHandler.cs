/*
 * Returns a tunnel's planned holes, or TunnelNotFound when the id matches no tunnel.
 */
using System;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetPlannedHoles
{
    public class GetPlannedHolesHandler : IGetPlannedHolesHandler
    {
        private readonly AnalysisContext _analysisContext;

        public GetPlannedHolesHandler(AnalysisContext analysisContext)
        {
            _analysisContext = analysisContext;
        }

        public async Task<Result<GetPlannedHolesResult>> Handle(Guid id)
        {
            var tunnel = await _analysisContext.Tunnels
                .Include(x => x.Rounds)
                .ThenInclude(x => x.PlannedHoles)
                .SingleOrDefaultAsync(x => x.Id == id);

            if (tunnel == null)
            {
                return Result<GetPlannedHolesResult>.Error(Error.TunnelNotFound);
            }

            // Rounds and their planned holes are loaded eagerly above, and the tunnel's
            // PlannedHoles goes into the result as is, with no filtering.
            return Result.Ok(new GetPlannedHolesResult(tunnel.PlannedHoles));
        }
    }
}
