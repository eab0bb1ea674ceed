/*
 * Lists the section numbers of a tunnel's rounds that have at least one drilled hole in any of the
 * requested categories, or TunnelNotFound for an unknown id.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ValleVex.Extensions;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetDrilledSections
{
    public class GetDrilledSectionsHandler : IGetDrilledSectionsHandler
    {
        private readonly AnalysisContext _analysisContext;

        public GetDrilledSectionsHandler(AnalysisContext analysisContext)
        {
            _analysisContext = analysisContext;
        }

        public async Task<Result<GetDrilledSectionsResult>> Handle(Guid id, HoleTypeCategory[] categories)
        {
            var tunnel = await _analysisContext.Tunnels
                .Include(x => x.Rounds)
                .ThenInclude(x => x.DrilledHoles)
                .SingleOrDefaultAsync(x => x.Id == id);


            if (tunnel == null)
            {
                return Result<GetDrilledSectionsResult>.Error(Error.TunnelNotFound);
            }

            // Example: with categories [Bolt], two rounds at section 10 with a bolt hole and one
            // at 12 with none give [10]. A round without drilled holes never passes, and Distinct
            // keeps one entry per section in round order.
            var drilledSections = tunnel.Rounds
                .Select(round => (
                    round.SectionNumber,
                    round.DrilledHoles.Select(hole => hole.Category).Distinct()))
                .Where(x => x.Item2.Any(c => c.IsIn(categories)))
                .Select(x => (double)x.Item1)
                .Distinct()
                .ToList();

            return new GetDrilledSectionsResult { Sections = drilledSections }.ToOk();
        }
    }
}
