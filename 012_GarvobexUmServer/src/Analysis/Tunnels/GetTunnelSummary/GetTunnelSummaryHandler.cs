/*
 * Returns a tunnel summary from the cache when one is there. Otherwise it asks the summary
 * service, stores the fetched summary with its creation date and converts it to a result.
 */
using System;
using System.Threading.Tasks;
using ValleVex.Extensions;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummary
{
    public class GetTunnelSummaryHandler : IGetTunnelSummaryHandler
    {
        private readonly ITunnelSummaryService _tunnelSummaryService;
        private readonly ITunnelSummaryCache _tunnelSummaryCache;

        public GetTunnelSummaryHandler(ITunnelSummaryService tunnelSummaryService, ITunnelSummaryCache tunnelSummaryCache)
        {
            _tunnelSummaryService = tunnelSummaryService;
            _tunnelSummaryCache = tunnelSummaryCache;
        }

        public async Task<Result<GetTunnelSummaryResult>> Handle(Guid id)
        {
            var maybe = _tunnelSummaryCache.Get(id);

            // On a cache miss, a failed service result passes through Map unchanged, so errors are
            // never cached and reach the caller as they are.
            return await maybe.Fold(
                async persisted => await Task.FromResult(persisted.ToTunnelSummaryResult().ToOk()),
                async () =>
                {
                    var result = await _tunnelSummaryService.Get(id);
                    return result
                        .Map(x =>
                        {
                            _tunnelSummaryCache.Set(id, x.CreationDate, x.TunnelSummary);
                            return x.TunnelSummary.ToTunnelSummaryResult();
                        });
                });
        }
    }
}
