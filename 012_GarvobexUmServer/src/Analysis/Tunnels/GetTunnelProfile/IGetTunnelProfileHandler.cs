/*
 * Declares a tunnel profile handler whose Result holds a sequence of GetTunnelProfileResult items
 * for one id.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels.GetTunnelProfile;

public interface IGetTunnelProfileHandler
{
    Task<Result<IEnumerable<GetTunnelProfileResult>>> Handle(
        Guid id);
}
