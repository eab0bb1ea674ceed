/*
 * Declares the tunnel completion handler, which maps one id to a Result of
 * GetTunnelCompletionResult.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnel;

public interface IGetTunnelCompletionHandler
{
    Task<Result<GetTunnelCompletionResult>> Handle(
        Guid id);
}
