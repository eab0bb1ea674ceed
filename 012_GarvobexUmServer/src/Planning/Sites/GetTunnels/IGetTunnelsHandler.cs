/*
 * Declares a tunnels handler that maps one id to a Result of GetTunnelsResult.
 */
namespace Garvobex.Um.Server.Planning.Sites.GetTunnels
{
  public interface IGetTunnelsHandler
  {
    Task<Result<GetTunnelsResult>> Handle(Guid id);
  }
}
