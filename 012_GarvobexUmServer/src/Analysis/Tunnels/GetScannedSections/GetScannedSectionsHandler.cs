/*
 * Returns the section number values of every profile scan of a tunnel, in the order the scans are
 * held, or TunnelNotFound when the id matches no tunnel.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetScannedSections
{
    public class GetScannedSectionsHandler : IGetScannedSectionsHandler
    {
        private readonly AnalysisContext _analysisContext;

        public GetScannedSectionsHandler(AnalysisContext analysisContext)
        {
            _analysisContext = analysisContext;
        }

        public async Task<Result<GetScannedSectionsResult>> Handle(Guid tunnelId)
        {
            var tunnel = await _analysisContext.Tunnels
                .AsQueryable()
                .SingleOrDefaultAsync(t => t.Id == tunnelId);

            if (tunnel == null)
            {
                return Result<GetScannedSectionsResult>.Error(Error.TunnelNotFound);
            }

            // Duplicates are kept, so two scans at the same section give that section twice.
            var scannedSections = tunnel.ProfileScans
                .Select(ps => ps.SectionNumber.Value)
                .ToList();

            return new GetScannedSectionsResult(scannedSections).ToOk();
        }
    }
}
