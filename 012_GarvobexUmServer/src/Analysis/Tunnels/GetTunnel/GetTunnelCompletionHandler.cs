/*
 * Looks up a tunnel by id and reports how much of it is drilled as a percentage, or returns a
 * TunnelNotFound error when no tunnel has that id.
 */
using System;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnel
{
    public class GetTunnelCompletionHandler : IGetTunnelCompletionHandler
    {
        private readonly AnalysisContext _analysisContext;
        private readonly ITunnelCompletionEstimator _tunnelCompletionEstimator;

        public GetTunnelCompletionHandler(
            AnalysisContext analysisContext,
            ITunnelCompletionEstimator tunnelCompletionEstimator)
        {
            _analysisContext = analysisContext;
            _tunnelCompletionEstimator = tunnelCompletionEstimator;
        }
        public async Task<Result<GetTunnelCompletionResult>> Handle(Guid id)
        {
            // Rounds and their drilled holes are loaded eagerly in the same query, so the
            // estimator receives them on the entity. SingleOrDefaultAsync throws if more than one
            // tunnel matches.
            var tunnel = await _analysisContext.Tunnels
                .Include(x => x.Rounds)
                .ThenInclude(x => x.DrilledHoles)
                .SingleOrDefaultAsync(x => x.Id == id);

            if (tunnel is null)
                return Result<GetTunnelCompletionResult>.Error(Error.TunnelNotFound);

            // The estimator returns a fraction, so 0.25 becomes 25.
            var percentageDrilled = 100 * _tunnelCompletionEstimator.GetFractionOfTunnelDrilled(tunnel);

            return new GetTunnelCompletionResult(percentageDrilled).ToOk();
        }
    }

    public class GetTunnelCompletionResult
    {
        public GetTunnelCompletionResult(double percentageDrilled)
        {
            PercentageDrilled = percentageDrilled;
        }

        public double PercentageDrilled { get; }
    }
}
