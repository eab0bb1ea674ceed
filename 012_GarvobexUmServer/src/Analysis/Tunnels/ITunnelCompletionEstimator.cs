using Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummary;

namespace Garvobex.Um.Server.Analysis.Tunnels;

public interface ITunnelCompletionEstimator
{
    /// <summary>
    /// Returns a fraction of the tunnel, not a percentage.
    /// </summary>
    double GetFractionOfTunnelDrilled(Tunnel tunnel);

}

public interface ITunnelSummaryService
{
    /// <summary>
    /// The CreationDate travels with the summary so a caller can store it with the cache entry.
    /// </summary>
    Task<Result<(DateTime CreationDate, TunnelSummary TunnelSummary)>> Get(Guid id);
    (DateTime CreationDate, TunnelSummary TunnelSummary) Get(Tunnel tunnel);
}
