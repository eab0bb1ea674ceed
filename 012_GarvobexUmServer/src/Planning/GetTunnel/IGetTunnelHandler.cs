/*
 * Declares the planning tunnel handler, which maps one id to a Result of GetTunnelResult.
 */
namespace Garvobex.Um.Server.Planning.GetTunnel
{
  public interface IGetTunnelHandler
  {
    Task<Result<GetTunnelResult>> Handle(Guid id);
  }
}
