/*
 * Declares the tunnel summary handler and a cache, keyed by tunnel id, that stores each summary
 * together with a creation date.
 */
using ValleVex;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummary;

public interface IGetTunnelSummaryHandler
{
    Task<Result<GetTunnelSummaryResult>> Handle(Guid id);
}
public interface ITunnelSummaryCache
{
    bool Set(Guid tunnelId, DateTime creationDate, TunnelSummary summary);
    Maybe<TunnelSummary> Get(Guid tunnelId);
}
