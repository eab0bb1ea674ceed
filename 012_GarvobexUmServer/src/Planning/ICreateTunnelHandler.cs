/*
 * Declares the tunnel creation handler; a successful Result for the command carries a Guid.
 */
namespace Garvobex.Um.Server.Planning;
public interface ICreateTunnelHandler
{
    Task<Result<Guid>> Handle(
        CreateTunnel.CreateTunnelCommand command);
}
