/*
 * Loads a tunnel with its rounds and drilled holes. Returns every hole whose category is among
 * those requested, already transformed into the geo system, or TunnelNotFound when the id matches
 * no tunnel.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ValleVex;
using ValleVex.Extensions;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetDrilledHoles
{
    public class GetDrilledHolesHandler : IGetDrilledHolesHandler
    {
        private readonly AnalysisContext _analysisContext;

        public GetDrilledHolesHandler(AnalysisContext analysisContext)
        {
            _analysisContext = analysisContext;
        }

        public async Task<Result<GetDrilledHolesResult>> Handle(Guid id, HoleTypeCategory[] holeTypeCategories)
        {
            var tunnel = await _analysisContext.Tunnels
                .Include(x => x.Rounds)
                .ThenInclude(x => x.DrilledHoles)
                .SingleOrDefaultAsync(x => x.Id == id);

            if (tunnel == null)
            {
                return Result<GetDrilledHolesResult>.Error(Error.TunnelNotFound);
            }

            // Each round is converted to the geo system before its holes are flattened into one
            // sequence, so filtering works on transformed holes and round boundaries are not kept.
            return tunnel.DrilledRoundsInReferenceSystem.Select(x => x.ToGeoSystem()).
                SelectMany(x => x.Holes).
                Where(x => x.Category.IsIn(holeTypeCategories)).
                Pipe(drilledHoles => new GetDrilledHolesResult(drilledHoles)).ToOk();
        }
    }
}
